// Unity stand-in: a point or direction in space.
namespace UnityEngine;

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	/// <summary>
	/// Assignable fields here; Unity's zero and one are read-only properties.
	/// </summary>
	public static Vector3 zero = new Vector3(0f, 0f, 0f);
	public static Vector3 one = new Vector3(1f, 1f, 1f);

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator *(Vector3 a, float d)
	{
		return new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		t = Mathf.Clamp01(t);
		return a + (b - a) * t;
	}

	public override string ToString()
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}
}

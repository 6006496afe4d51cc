// Unity stand-in: an RGBA colour.
namespace UnityEngine;

public struct Color
{
	public float r;
	public float g;
	public float b;
	public float a;

	public static Color white = new Color(1f, 1f, 1f, 1f);

	public Color(float r, float g, float b, float a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public override string ToString()
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
	}
}

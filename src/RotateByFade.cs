/*
 * Rotates the object about local z by the entry's Angle in degrees, starting from the angle read
 * at begin and keeping the x and y angles.
 */
using UnityEngine;

public class RotateByFade : FadeBase
{
	[System.Serializable]
	public class RotateByData : FadeData
	{
		public float Angle;
	}

	public RotateByData[] RotateByFadeDataArr;

	private float _startAngle;

	protected override FadeData[] DataArr
	{
		get{ return RotateByFadeDataArr; }
	}

	protected override void begin(FadeData data)
	{
		_startAngle = transform.localEulerAngles.z;
	}

	protected override void step(FadeData data, float t)
	{
		Vector3 angles = transform.localEulerAngles;
		// For example, a start of 30, Angle 90 and t 0.5 give z 75.
		angles.z = _startAngle + ((RotateByData)data).Angle * t;
		transform.localEulerAngles = angles;
	}
}

/*
 * Moves the object from its world position at begin toward the entry's EndPosition by t, as a
 * FadeBase whose DataArr exposes the MoveToData entries.
 */
using UnityEngine;

public class MoveToFade : FadeBase
{
	[System.Serializable]
	public class MoveToData : FadeData
	{
		public Vector3 EndPosition;
	}

	public MoveToData[] MoveToDataArr;

	private Vector3 _startPosition;

	protected override FadeData[] DataArr
	{
		get{ return MoveToDataArr; }
	}

	protected override void begin(FadeData data)
	{
		_startPosition = transform.position;
	}

	protected override void step(FadeData data, float t)
	{
		transform.position = Vector3.Lerp(_startPosition, ((MoveToData)data).EndPosition, t);
	}
}

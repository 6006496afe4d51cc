/*
 * Scales local x and y from the scale read at begin to the entry's EndSize by t.
 */
using UnityEngine;

public class SpriteScaleToFade : FadeBase
{
	[System.Serializable]
	public class SpriteScaleToData : FadeData
	{
		public Vector2 EndSize;
	}

	public SpriteScaleToData[] SpriteScaleToFadeDataArr;

	private Vector3 _startScale;

	protected override FadeData[] DataArr
	{
		get{ return SpriteScaleToFadeDataArr; }
	}

	protected override void begin(FadeData data)
	{
		_startScale = transform.localScale;
	}

	protected override void step(FadeData data, float t)
	{
		// The Vector2 converts with z 0, so z is restored from the start scale before the Lerp.
		Vector3 end = ((SpriteScaleToData)data).EndSize;
		end.z = _startScale.z;
		transform.localScale = Vector3.Lerp(_startScale, end, t);
	}
}

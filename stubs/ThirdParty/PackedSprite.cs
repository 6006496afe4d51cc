// Stand-in for SpriteManager 2's PackedSprite: animations of a number of frames each, a current frame and a colour.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public int[] AnimFramesArr = { 1 };
	public float FrameRate = 15f;
	public Color MyColor = Color.white;

	private UVAnimation _curAnim;
	private bool _playing;
	private float _frameTime;

	public UVAnimation GetCurAnim()
	{
		if (_curAnim == null)
		{
			_curAnim = new UVAnimation(AnimFramesArr[0]);
		}
		return _curAnim;
	}

	public void PlayAnim(int index)
	{
		_curAnim = new UVAnimation(AnimFramesArr[index]);
		_playing = true;
		_frameTime = 0f;
	}

	public void SetCurFrame(int index)
	{
		GetCurAnim().Frame = Mathf.RoundToInt(Mathf.Clamp(index, 0, _curAnim.FramesCount - 1));
	}

	public void PauseAnim()
	{
		_playing = false;
	}

	public void SetColor(Color color)
	{
		MyColor = color;
	}

	void Update()
	{
		for (_frameTime += _playing ? Time.deltaTime : 0f; _frameTime >= 1f / FrameRate; _frameTime -= 1f / FrameRate)
		{
			_curAnim.Frame = (_curAnim.Frame + 1) % _curAnim.FramesCount;
		}
	}
}

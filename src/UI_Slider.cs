/*
 * Clamps the value to 0..1 and places the thumb along Width, centred on local x 0. Slide reports
 * the clamped value to Receiver's MethodName.
 */
using UnityEngine;

public class UI_Slider : MonoBehaviour
{
	public Transform ThumbTr;
	public float Width;
	public GameObject Receiver;
	public string MethodName;

	private float _sliderValue;

	public float SliderValue
	{
		get{ return _sliderValue; }
		set
		{
			_sliderValue = Mathf.Clamp01(value);
			Vector3 pos = ThumbTr.localPosition;
			// For example, a value of 0.75 with Width 200 puts the thumb at x 50.
			pos.x = (_sliderValue - 0.5f) * Width;
			ThumbTr.localPosition = pos;
		}
	}

	public void Slide(float value)
	{
		SliderValue = value;
		Receiver.SendMessage(MethodName, SliderValue);
	}
}

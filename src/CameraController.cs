/*
 * Each frame, moves the camera onto the main character, clamping x between the left and right
 * limits and keeping y at or above the lower limit; z stays the camera's own. ResetMe does one
 * such step at once.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private static CameraController _reference = null;
	public static CameraController Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	void Update()
	{
		follow();
	}

	public void ResetMe()
	{
		follow();
	}

	private void follow()
	{
		Vector3 pos = MainCharacter.Instance.transform.position;
		pos.x = Mathf.Clamp(pos.x, GameSceneManager.Instance.LeftRestrictValue, GameSceneManager.Instance.RightRestrictValue);
		pos.y = Mathf.Max(pos.y, GameSceneManager.Instance.DownRestrictValue);
		pos.z = transform.position.z;
		transform.position = pos;
	}
}

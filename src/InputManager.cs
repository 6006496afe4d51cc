/*
 * Holds the input switches that other code checks; each scene load enables the component again but
 * leaves EnableInput as it is.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	[HideInInspector]
	public bool EnableInput = true;
	[HideInInspector]
	public Camera InputCamera;

	private static InputManager _reference = null;
	public static InputManager Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	void OnLevelWasLoaded(int level)
	{
		enabled = true;
	}
}

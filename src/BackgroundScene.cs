/*
 * Registers the background as the reachable Instance on Awake, hands its object to MainManager and
 * keeps it across scene loads.
 */
using UnityEngine;

public class BackgroundScene : MonoBehaviour
{
	public ElementsPool MyElementsPool;

	private static BackgroundScene _reference = null;
	public static BackgroundScene Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
		MainManager.Instance.BackgroundObject = gameObject;
		DontDestroyOnLoad(gameObject);
	}
}

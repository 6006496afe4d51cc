// Unity stand-in: a part of a GameObject.
namespace UnityEngine;

public class Component : Object
{
	internal bool Awoken;
	internal bool Started;

	public GameObject gameObject;

	public Transform transform
	{
		get { return gameObject.transform; }
	}

	public override string name
	{
		get { return gameObject.name; }
		set { gameObject.name = value; }
	}

	public T GetComponent<T>() where T : class
	{
		return gameObject.GetComponent<T>();
	}
}

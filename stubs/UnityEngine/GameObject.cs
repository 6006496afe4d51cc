// Unity stand-in: a scene object holding its components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
	internal List<Component> ComponentsList = new List<Component>();
	internal bool Active = true;
	internal bool InScene = true;
	internal bool Kept;
	internal int Serial;

	public string tag = "Untagged";
	public Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		Serial = ++Player.Serial;
		transform = new Transform();
		transform.gameObject = this;
		ComponentsList.Add(transform);
		Player.ObjectsList.Add(this);
	}

	public bool active
	{
		get { return Active; }
		set
		{
			Active = value;
			Player.Wake(this);
		}
	}

	public bool activeInHierarchy
	{
		get { return Active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActiveRecursively(bool state)
	{
		foreach (Transform child in transform.ChildrenList)
		{
			child.gameObject.SetActiveRecursively(state);
		}
		active = state;
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T();
		c.gameObject = this;
		ComponentsList.Add(c);
		Player.Wake(this);
		return c;
	}

	public T GetComponent<T>() where T : class
	{
		return ComponentsList.OfType<T>().FirstOrDefault();
	}

	public void SendMessage(string methodName, object value)
	{
		foreach (MonoBehaviour c in ComponentsList.OfType<MonoBehaviour>().ToArray())
		{
			Player.Send(c, methodName, value);
		}
	}
}

// Unity stand-in: place, scale and angles of a GameObject, and its children (translation only).
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
	internal List<Transform> ChildrenList = new List<Transform>();
	internal Transform Parent;

	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Vector3 localEulerAngles;

	public Vector3 position
	{
		get { return Parent ? Parent.position + localPosition : localPosition; }
		set { localPosition = Parent ? value - Parent.position : value; }
	}

	public Transform parent
	{
		get { return Parent; }
		set
		{
			Vector3 p = position;
			if (Parent)
			{
				Parent.ChildrenList.Remove(this);
			}
			Parent = value;
			if (value)
			{
				value.ChildrenList.Add(this);
			}
			position = p;
		}
	}

	/// <summary>
	/// Moves along world axes and ignores localEulerAngles, while Unity's default Translate follows
	/// the object's own rotation.
	/// </summary>
	public void Translate(float x, float y, float z)
	{
		localPosition += new Vector3(x, y, z);
	}
}

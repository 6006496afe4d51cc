// Unity stand-in: the base of every engine object, with Unity's Instantiate, Destroy and DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	internal bool Destroyed;

	public virtual string name { get; set; }

	public static implicit operator bool(Object o)
	{
		return o != null && !o.Destroyed && !(o is Component c && c.gameObject.Destroyed);
	}

	public override string ToString()
	{
		return name;
	}

	public static Object Instantiate(Object original)
	{
		GameObject source = gameObjectOf(original);
		Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		GameObject copy = cloneTree(source, map);
		copy.name = source.name + "(Clone)";
		foreach (Object clone in map.Values)
		{
			if (clone is Component c && !(c is Transform))
			{
				remap(c, map);
			}
		}
		Player.Wake(copy);
		return map[original];
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		// The rotation argument is ignored in this stub, while Unity applies it to the copy.
		Object copy = Instantiate(original);
		gameObjectOf(copy).transform.position = position;
		return copy;
	}

	static GameObject gameObjectOf(Object o)
	{
		return o as GameObject ?? ((Component)o).gameObject;
	}

	static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
	{
		GameObject copy = new GameObject(source.name);
		copy.tag = source.tag;
		copy.Active = source.Active;
		copy.ComponentsList.Clear();
		map[source] = copy;
		foreach (Component c in source.ComponentsList)
		{
			// MemberwiseClone is shallow, so arrays and class instances other than engine objects
			// stay shared with the original. Unity gives the copy its own serialized data.
			Component cc = (Component)c.MemberwiseClone();
			cc.gameObject = copy;
			cc.Awoken = cc.Started = false;
			copy.ComponentsList.Add(cc);
			map[c] = cc;
		}
		copy.transform = (Transform)map[source.transform];
		copy.transform.ChildrenList = new List<Transform>();
		copy.transform.Parent = null;
		foreach (Transform child in source.transform.ChildrenList)
		{
			Transform childCopy = cloneTree(child.gameObject, map).transform;
			childCopy.Parent = copy.transform;
			copy.transform.ChildrenList.Add(childCopy);
		}
		return copy;
	}

	static void remap(Component c, Dictionary<Object, Object> map)
	{
		for (System.Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object value = f.GetValue(c);
				if (value is Object o && map.ContainsKey(o))
				{
					f.SetValue(c, map[o]);
				}
				else if (value is Object[] arr)
				{
					System.Array copy = (System.Array)arr.Clone();
					for (int i = 0; i < arr.Length; ++i)
					{
						if (arr[i] != null && map.ContainsKey(arr[i]))
						{
							copy.SetValue(map[arr[i]], i);
						}
					}
					f.SetValue(c, copy);
				}
			}
		}
	}

	/// <summary>
	/// Destruction happens at once in this stub, while Unity delays it until the end of the current
	/// frame.
	/// </summary>
	public static void Destroy(Object o)
	{
		if (o is GameObject g)
		{
			foreach (Transform child in g.transform.ChildrenList.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component c in g.ComponentsList)
			{
				kill(c);
			}
			g.Destroyed = true;
			Player.ObjectsList.Remove(g);
			g.transform.parent = null;
		}
		else if (o is Component c)
		{
			kill(c);
			c.gameObject.ComponentsList.Remove(c);
		}
	}

	static void kill(Component c)
	{
		if (!c.Destroyed)
		{
			c.Destroyed = true;
			if (c.Awoken)
			{
				Player.Send(c, "OnDestroy");
			}
		}
	}

	public static void DontDestroyOnLoad(Object o)
	{
		Transform tr = gameObjectOf(o).transform;
		while (tr.parent)
		{
			tr = tr.parent;
		}
		tr.gameObject.Kept = true;
	}

	public static Object FindObjectOfType(System.Type type)
	{
		return FindObjectsOfType(type).FirstOrDefault();
	}

	public static Object[] FindObjectsOfType(System.Type type)
	{
		return Player.Objects.SelectMany(g => g.ComponentsList).Where(c => type.IsInstanceOfType(c)).ToArray();
	}
}

// Unity stand-in: an orthographic camera; the main one is the first enabled camera on an active object tagged "MainCamera".
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
	public float orthographicSize = 5f;
	public float aspect = 1136f / 640f;

	public static Camera main
	{
		get { return Player.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
	}

	public static Camera mainCamera
	{
		get { return main; }
	}

	public Vector3 ViewportToWorldPoint(Vector3 v)
	{
		return transform.position + new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
	}
}

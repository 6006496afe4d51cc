// Unity stand-in: a rotation; only "no rotation" is used.
namespace UnityEngine;

public struct Quaternion
{
	/// <summary>
	/// Has no components, unlike Unity's identity, whose w is 1.
	/// </summary>
	public static Quaternion identity = new Quaternion();
}

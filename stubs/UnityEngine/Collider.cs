// Unity stand-in: a collider, only switched on or off.
namespace UnityEngine;

public class Collider : Component
{
	public bool enabled = true;
}

// Unity stand-in: a set of physics layers.
namespace UnityEngine;

public struct LayerMask
{
	public int value;
}

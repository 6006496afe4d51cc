// Unity stand-in: a scene load that ends on a later frame; a coroutine that yields it waits for it.
namespace UnityEngine;

public class AsyncOperation
{
	public bool isDone;
}

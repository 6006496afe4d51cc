// Unity stand-in: the base of the game's scripts; runs their coroutines.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
	public Coroutine StartCoroutine(IEnumerator routine)
	{
		Coroutine c = new Coroutine(this, routine);
		Player.CoroutinesList.Add(c);
		c.Step();
		return c;
	}

	public void StopAllCoroutines()
	{
		Player.CoroutinesList.ForEach(c => c.Done |= c.Owner == this);
	}
}

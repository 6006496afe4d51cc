// Unity stand-in: a running coroutine; a coroutine that yields it waits for its end.
using System.Collections;

namespace UnityEngine;

public class Coroutine
{
	internal MonoBehaviour Owner;
	internal IEnumerator Routine;
	internal object Wait;
	internal float Until;
	internal int LastFrame;
	internal bool Done;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine)
	{
		Owner = owner;
		Routine = routine;
	}

	internal bool IsDue()
	{
		if (Wait == null)
		{
			return LastFrame < Player.Frame;
		}
		if (Wait is WaitForSeconds)
		{
			return LastFrame < Player.Frame && Time.time >= Until - 0.0001f;
		}
		if (Wait is Coroutine c)
		{
			return c.Done;
		}
		// Any other yielded value, such as a number, never resumes here, while Unity resumes it
		// the next frame.
		return Wait is AsyncOperation op && op.isDone;
	}

	internal void Step()
	{
		LastFrame = Player.Frame;
		try
		{
			Done = !Owner || !Owner.gameObject.activeInHierarchy || !Routine.MoveNext();
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
			Done = true;
		}
		Wait = Done ? null : Routine.Current;
		if (Wait is WaitForSeconds w)
		{
			Until = Time.time + w.Seconds;
		}
	}
}

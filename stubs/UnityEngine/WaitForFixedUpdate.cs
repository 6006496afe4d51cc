// Unity stand-in: a coroutine waits for the next frame's physics step.
namespace UnityEngine;

public class WaitForFixedUpdate
{
}

// Unity stand-in: a coroutine waits for the end of the frame.
namespace UnityEngine;

public class WaitForEndOfFrame
{
}

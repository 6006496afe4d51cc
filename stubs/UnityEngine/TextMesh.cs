// Unity stand-in: a text in the scene.
namespace UnityEngine;

public class TextMesh : Component
{
	public string text = "";
}

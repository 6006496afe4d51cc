// Unity stand-in: a material's colour.
namespace UnityEngine;

public class Material
{
	public Color color = Color.white;
}

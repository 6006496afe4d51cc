// Unity stand-in: draws its object with a material (one material, shared and own alike).
namespace UnityEngine;

public class Renderer : Component
{
	public Material sharedMaterial = new Material();

	public Material material
	{
		get { return sharedMaterial; }
		set { sharedMaterial = value; }
	}
}

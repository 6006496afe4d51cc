/*
 * Exposes this scene's element pool and fish meshes through a static Instance set in Awake.
 */
using UnityEngine;

public class ShareScene : MonoBehaviour 
{
	void Awake()
	{
		_reference = this;
	}
	
	public ElementsPool MyElementsPool;
	
	public MeshFilter[] FishMeshesArr;
	
	private static ShareScene _reference = null;
	public static ShareScene Instance
	{
		get{ return _reference; }
	}
}

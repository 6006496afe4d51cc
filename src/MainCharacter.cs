/*
 * The main character, reachable through Instance after its Awake. ResetMe moves it to
 * GameSceneManager's StartPosition, clears HasGoldHeart and turns back on the collider that
 * DisabelCollider switches off.
 */
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
	public ParticleSystem RunDustParticle;
	public Collider MyCollider;

	[HideInInspector]
	public bool HasGoldHeart;

	private static MainCharacter _reference = null;
	public static MainCharacter Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	public void ResetMe()
	{
		transform.position = GameSceneManager.Instance.StartPosition;
		HasGoldHeart = false;
		MyCollider.enabled = true;
	}

	public void DisabelCollider()
	{
		MyCollider.enabled = false;
	}
}

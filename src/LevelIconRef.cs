/*
 * Holds the lock object that LevelIcon shows or hides.
 */
using UnityEngine;

public class LevelIconRef : MonoBehaviour
{
	public GameObject LockIcon;
}

/*
 * FreeAll deactivates every pooled element in one pass.
 */
using UnityEngine;

public class ElementsPool : MonoBehaviour
{
	public GameObject[] ElementsArr;

	public void FreeAll()
	{
		for (int i = 0; i < ElementsArr.Length; i++)
		{
			ElementsArr[i].active = false;
		}
	}
}

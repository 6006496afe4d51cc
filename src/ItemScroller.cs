/*
 * Setting CurrentItem shifts the row by the x gap between the old item and the new one, e.g. items
 * 1136 apart going from 0 to 2 move it by -2272.
 */
using UnityEngine;

public class ItemScroller : MonoBehaviour
{
	public GameObject[] ItemsArr;

	private int _currentItem;

	public int CurrentItem
	{
		get{ return _currentItem; }
		set
		{
			Vector3 pos = transform.localPosition;
			pos.x += ItemsArr[_currentItem].transform.localPosition.x - ItemsArr[value].transform.localPosition.x;
			transform.localPosition = pos;
			_currentItem = value;
		}
	}
}

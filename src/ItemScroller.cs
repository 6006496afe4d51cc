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
			_currentItem = value;
			Vector3 pos = transform.localPosition;
			pos.x = -ItemsArr[value].transform.localPosition.x;
			transform.localPosition = pos;
		}
	}
}

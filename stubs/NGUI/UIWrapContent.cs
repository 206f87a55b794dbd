// Stand-in for NGUI's UIWrapContent (global namespace, as NGUI is): a few pooled items under it
// show a long list; as its scroll view moves, an item that leaves the view goes round to the other
// end and onInitializeItem tells the caller which real index it now shows. Items past the index
// range are hidden.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	/// <summary>
	/// Lays the items out again from the scroll view's place, calling back for each one.
	/// </summary>
	public void SortBasedOnScrollMovement()
	{
		WrapContent(true);
	}

	void Update()
	{
		WrapContent(false);
	}

	/// <summary>
	/// Items that the scroll view's move took out of view go round to the other end, each to the
	/// next data position; all of them when laid out again.
	/// </summary>
	void WrapContent(bool all)
	{
		var scroll = transform.parent == null ? null : transform.parent.GetComponent<UIScrollView>();
		bool horizontal = scroll == null || scroll.movement == UIScrollView.Movement.Horizontal;
		float offset = scroll == null ? 0f : horizontal ? -scroll.transform.localPosition.x : scroll.transform.localPosition.y;
		int start = Mathf.Max(0, Mathf.FloorToInt(offset / itemSize));
		int count = transform.childCount;
		for (int i = 0; i < count; i++)
		{
			var item = transform.GetChild(i);
			int position = all ? start + i : Mathf.RoundToInt(horizontal ? item.localPosition.x / itemSize : -item.localPosition.y / itemSize);
			bool moved = all;
			for (; position < start; position += count)
			{
				moved = true;
			}
			for (; position >= start + count; position -= count)
			{
				moved = true;
			}
			if (!moved)
			{
				continue;
			}
			int realIndex = horizontal ? position : -position;
			item.localPosition = horizontal ? new Vector3(position * itemSize, 0f, 0f) : new Vector3(0f, -position * itemSize, 0f);
			bool shown = minIndex == maxIndex || (realIndex >= minIndex && realIndex <= maxIndex);
			item.gameObject.SetActive(shown);
			if (shown && onInitializeItem != null)
			{
				onInitializeItem(item.gameObject, i, realIndex);
			}
		}
	}
}

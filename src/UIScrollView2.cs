using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scroll list over a count of data rows: it makes one row object from its prefab per row and asks
/// its owner, through the change-index callback, to fill each row with the data at the row's index.
/// </summary>
public class UIScrollView2 : UIScrollView
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);

	public List<UIListItem> listItems = new List<UIListItem>();

	private ChangeIndexDelegate onChangeIndex;
	private GameObject itemPrefab;
	private int totalCount;
	private int firstIndex;

	/// <summary>
	/// Sets the row prefab, the filler and the first count of rows. The last argument is the row
	/// count the view keeps made; -1 makes one per data row.
	/// </summary>
	public void Init(int count, ChangeIndexDelegate changeIndex, GameObject prefab, int itemCount = -1)
	{
		Destory();
		onChangeIndex = changeIndex;
		itemPrefab = prefab;
		firstIndex = 0;
		UpdateTotalCount(count);
	}

	/// <summary>
	/// Makes or removes rows so that there is one per data row.
	/// </summary>
	public void UpdateTotalCount(int count)
	{
		totalCount = Mathf.Max(0, count);
		while (listItems.Count < totalCount && itemPrefab != null)
		{
			UIListItem item = new UIListItem();
			item.Target = NGUITools.AddChild(gameObject, itemPrefab);
			item.Index = listItems.Count;
			listItems.Add(item);
		}
		while (listItems.Count > totalCount)
		{
			UIListItem last = listItems[listItems.Count - 1];
			listItems.RemoveAt(listItems.Count - 1);
			UtilFunc.Destroy(last.Target);
		}
	}

	/// <summary>
	/// Renumbers the rows from the first shown index.
	/// </summary>
	public void UpdateCurrentPosition()
	{
		for (int i = 0; i < listItems.Count; ++i)
		{
			listItems[i].Index = (firstIndex + i) % Mathf.Max(1, totalCount);
		}
	}

	/// <summary>
	/// Asks the owner to fill every row with the data at its index.
	/// </summary>
	public void UpdateItemCallback()
	{
		if (onChangeIndex == null)
			return;

		for (int i = 0; i < listItems.Count; ++i)
		{
			onChangeIndex(listItems[i], listItems[i].Index);
		}
	}

	/// <summary>
	/// Scrolls so the row of the index comes first and fills the rows; false when the index is out
	/// of the list.
	/// </summary>
	public bool ScrollMoveFirstAtIndex(int index)
	{
		if (index < 0 || index >= totalCount)
			return false;

		firstIndex = index;
		UpdateCurrentPosition();
		UpdateItemCallback();
		return true;
	}

	/// <summary>
	/// Scrolls back to the first row. Returns true when rows were filled by it, so the caller need
	/// not fill them again.
	/// </summary>
	public new bool ResetPosition()
	{
		base.ResetPosition();
		return ScrollMoveFirstAtIndex(0);
	}

	/// <summary>
	/// Removes every row.
	/// </summary>
	public void Destory()
	{
		for (int i = 0; i < listItems.Count; ++i)
		{
			UtilFunc.Destroy(listItems[i].Target);
		}
		listItems.Clear();
		totalCount = 0;
	}
}

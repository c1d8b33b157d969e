using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of pages laid out side by side at a fixed spacing (NGUI's wrap content, with its layout
/// written here): the children are ordered by name and placed one item size apart; with isLoop
/// the row wraps around so the pages left of the first come from the end. It tells the page now
/// in the middle through updatePageDelegate.
/// </summary>
public class CustomWrapContent : MonoBehaviour
{
	/// <summary>Distance between two pages.</summary>
	public int itemSize = 100;

	/// <summary>Whether the pages wrap around.</summary>
	public bool isLoop;

	/// <summary>Called with the index of the page in the middle whenever the row is laid out.</summary>
	public System.Action<int> updatePageDelegate;

	private readonly List<Transform> mChildren = new List<Transform>();

	/// <summary>Removes every page at once (detached now, destroyed at the frame's end).</summary>
	public void DestroyAllChildObject()
	{
		Transform trans = transform;
		for (int i = trans.childCount - 1; i >= 0; --i)
		{
			GameObject child = trans.GetChild(i).gameObject;
			child.transform.parent = null;
			Destroy(child);
		}
		mChildren.Clear();
	}

	/// <summary>Takes the pages in the order of their names.</summary>
	public void SortAlphabetically()
	{
		mChildren.Clear();
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			mChildren.Add(trans.GetChild(i));
		}
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}

	/// <summary>
	/// Places the pages: page i at i item sizes; with isLoop the pages past the middle of the
	/// row go to its left end, so the row runs round the first page.
	/// </summary>
	public void WrapContent()
	{
		int count = mChildren.Count;
		for (int i = 0; i < count; ++i)
		{
			int slot = i;
			if (isLoop && i > count / 2)
			{
				slot = i - count;
			}
			mChildren[i].localPosition = new Vector3(slot * itemSize, 0f, 0f);
		}

		if (updatePageDelegate != null && count > 0)
		{
			updatePageDelegate(GetCenterPage());
		}
	}

	private int GetCenterPage()
	{
		int center = 0;
		float nearest = float.MaxValue;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			float distance = Mathf.Abs(mChildren[i].localPosition.x + transform.localPosition.x);
			if (distance < nearest)
			{
				nearest = distance;
				center = i;
			}
		}
		return center;
	}
}

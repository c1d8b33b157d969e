// Stand-in for NGUI's UITable: lays its active children out in rows and columns, each cell as large as
// the widgets of its child, top-left first, in name order (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	/// <summary>Cells per row; 0 puts all children in one row.</summary>
	public int columns;
	public Vector2 padding = Vector2.zero;

	/// <summary>Set to lay the table out again at the next frame.</summary>
	public bool repositionNow;
	public OnReposition onReposition;

	protected void Start()
	{
		Reposition();
	}

	protected void LateUpdate()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}

	/// <summary>Lays the children out now and tells onReposition.</summary>
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (child != null && child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		int perRow = columns > 0 ? columns : Mathf.Max(1, children.Count);
		float y = 0f;
		for (int start = 0; start < children.Count; start += perRow)
		{
			float x = 0f;
			float rowHeight = 0f;
			for (int i = start; i < children.Count && i < start + perRow; ++i)
			{
				Transform child = children[i];
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child, child);
				Vector3 pos = child.localPosition;
				// The cell's top-left corner sits at (x, y); the child is placed so its widgets start there.
				pos.x = x - b.min.x + padding.x;
				pos.y = y - b.max.y - padding.y;
				child.localPosition = pos;
				x += b.size.x + padding.x * 2f;
				rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2f);
			}
			y -= rowHeight;
		}
		if (onReposition != null)
		{
			onReposition();
		}
	}
}

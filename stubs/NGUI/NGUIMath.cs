// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform (written from the game's calls).
using UnityEngine;

public static class NGUIMath
{
	/// <summary>The box around every enabled widget under content (content included), in the local
	/// space of relativeTo (an ancestor of them or content itself). Widgets are centred on their
	/// position; UI is taken as unrotated. Empty bounds at zero without widgets.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled)
			{
				continue;
			}
			Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
			Vector3 a = ToRelative(w.transform, relativeTo, -half);
			Vector3 b = ToRelative(w.transform, relativeTo, half);
			Vector3 lo = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
			Vector3 hi = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
			if (!any)
			{
				min = lo;
				max = hi;
				any = true;
			}
			else
			{
				min = new Vector3(Mathf.Min(min.x, lo.x), Mathf.Min(min.y, lo.y), Mathf.Min(min.z, lo.z));
				max = new Vector3(Mathf.Max(max.x, hi.x), Mathf.Max(max.y, hi.y), Mathf.Max(max.z, hi.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>A point in t's local space carried up to relativeTo's, through each parent's scale
	/// and position.</summary>
	private static Vector3 ToRelative(Transform t, Transform relativeTo, Vector3 p)
	{
		for (; t != null && t != relativeTo; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}
}

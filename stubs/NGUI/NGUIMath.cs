// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform (written from the game's calls).
using UnityEngine;

public static class NGUIMath
{
	/// <summary>The box around every active widget under content (content included), in the local
	/// space of relativeTo. Widgets are centred on their position. Empty bounds at zero without widgets.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled)
			{
				continue;
			}
			float hx = w.width * 0.5f;
			float hy = w.height * 0.5f;
			for (int c = 0; c < 4; ++c)
			{
				Vector3 corner = new Vector3((c & 1) == 0 ? -hx : hx, (c & 2) == 0 ? -hy : hy, 0f);
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any)
				{
					b = new Bounds(p, Vector3.zero);
					any = true;
				}
				else
				{
					b.Encapsulate(p);
				}
			}
		}
		return b;
	}
}

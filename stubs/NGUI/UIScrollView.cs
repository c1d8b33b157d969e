// Stand-in for NGUI's UIScrollView: content moved within a clipping panel. It keeps how far it is
// scrolled (content position and the panel's clip offset move together) (written from the game's calls).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnScrollDragHandler(float value);

	/// <summary>Raised when the content moves, with the distance along the main direction moved.</summary>
	public event OnScrollDragHandler OnScrollDragEvent;

	private UIPanel mPanel;
	private Vector3 mScrolled;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	/// <summary>The bounds of the content's widgets, in the scroll view's own space.</summary>
	public Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
	}

	/// <summary>Moves the content by the offset; the panel's clip offset moves the other way, so the
	/// content shows scrolled within the same view.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		mScrolled += relative;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			panel.clipOffset = co;
		}
		if (OnScrollDragEvent != null)
		{
			OnScrollDragEvent(Mathf.Abs(relative.x) >= Mathf.Abs(relative.y) ? relative.x : relative.y);
		}
	}

	/// <summary>Scrolls back to the start, where the content was before any scrolling.</summary>
	public void ResetPosition()
	{
		if (mScrolled != Vector3.zero)
		{
			MoveRelative(-mScrolled);
		}
	}

	/// <summary>Brings the scroll bars in line with the content; this stand-in has no scroll bars to move.</summary>
	public void UpdateScrollbars()
	{
	}
}

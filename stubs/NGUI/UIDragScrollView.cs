// Stand-in for NGUI's UIDragScrollView: put on an item of a scroll view, it passes a drag on the
// item on to the scroll view (written from the game's calls).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected void Start()
	{
		if (scrollView == null)
		{
			scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		}
	}

	protected void OnDrag(Vector2 delta)
	{
		if (scrollView != null && enabled)
		{
			scrollView.MoveRelative(new Vector3(delta.x, delta.y, 0f));
		}
	}
}

// Stand-in for NGUI's UIDragDropItem: an object that can be dragged (or a copy of it, with
// cloneOnDrag) and dropped on another. It follows the drag messages UICamera sends (OnDragStart,
// OnDrag, OnDragEnd) and hands the object under the touch to OnDragDropRelease (written from the game's calls).
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	/// <summary>Drag a copy and leave the item in place.</summary>
	public bool cloneOnDrag;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIRoot mRoot;
	protected int mTouchID = int.MinValue;

	private bool mIsCopy;

	protected virtual void Start()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
	}

	protected void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue)
		{
			return;
		}
		if (cloneOnDrag)
		{
			CloneOnDragObject();
		}
		else
		{
			OnDragDropStart();
		}
	}

	protected void OnDrag(Vector2 delta)
	{
		if (enabled && mTouchID == UICamera.currentTouchID)
		{
			mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
		}
	}

	protected void OnDragEnd()
	{
		if (enabled && mTouchID == UICamera.currentTouchID)
		{
			mTouchID = int.MinValue;
			OnDragDropRelease(UICamera.hoveredObject);
		}
	}

	/// <summary>Makes the copy that is dragged and starts its drag.</summary>
	protected virtual void CloneOnDragObject()
	{
		GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
		clone.transform.localPosition = transform.localPosition;
		UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
		item.cloneOnDrag = false;
		item.mIsCopy = true;
		item.Start();
		UICamera.currentTouch.dragged = clone;
		item.OnDragDropStart();
	}

	/// <summary>Lifts the item out of its place, under the drag root, until it is dropped.</summary>
	protected virtual void OnDragDropStart()
	{
		if (mCollider != null)
		{
			mCollider.enabled = false;
		}
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		if (UIDragDropRoot.root != null)
		{
			mTrans.parent = UIDragDropRoot.root;
		}
	}

	/// <summary>Drops the item on the surface: a dragged copy goes away, the item itself goes back to
	/// where it was taken from.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mIsCopy)
		{
			NGUITools.Destroy(gameObject);
			return;
		}
		if (mCollider != null)
		{
			mCollider.enabled = true;
		}
		mTrans.parent = mParent;
	}
}

/*
 * Lets a portrait icon be dragged onto another portrait: a scaled-down copy follows the touch
 * while the original stays in place. When the copy is released over an object carrying
 * PortraitIconBase, OnDragDropReleaseEvent reports the source and target portraitIndex, and the
 * copy is destroyed wherever it lands.
 */
using UnityEngine;

public class DragDropItemAtPortrait : UIDragDropItem
{
    public delegate void OnDragDropReleaseHandler(int beforeIndex, int afterIndex);
    public event OnDragDropReleaseHandler OnDragDropReleaseEvent;

    private PortraitIconBase portraitItem;

    protected override void Start()
    {
        mTrans = transform;
        mCollider = collider;
        portraitItem = this.GetComponent<PortraitIconBase>();

        // Makes each drag produce a copy through CloneOnDragObject instead of moving this item.
        cloneOnDrag = true;
    }

    protected override void CloneOnDragObject()
    {
        Transform thisTr = transform;
        GameObject go = NGUITools.AddChild(thisTr.parent.gameObject, gameObject);

        Transform tr = go.transform;
        tr.localPosition = thisTr.localPosition;
        tr.localRotation = thisTr.localRotation;
        tr.localScale = thisTr.localScale * 0.7f;

        UIPanel draggedPanel = go.AddComponent<UIPanel>();
        // Its own panel at depth 50 draws the copy above the other portraits.
        draggedPanel.depth = 50;

        UICamera.currentTouch.dragged = go;

        DragDropItemAtPortrait drag = go.GetComponent<DragDropItemAtPortrait>();
        // Hands this item's current subscribers to the copy, since the copy is the one that
        // receives the release.
        drag.OnDragDropReleaseEvent += this.OnDragDropReleaseEvent;

        // Called directly because Unity runs a new object's Start only later, and OnDragDropStart
        // needs the cached transform and collider now.
        drag.Start();
        drag.OnDragDropStart();
    }

    protected override void OnDragDropStart()
    {
        // Turning off the copy's collider lets touches reach the surface beneath it.
        if (mCollider != null) mCollider.enabled = false;
        mTouchID = UICamera.currentTouchID;
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);

        if (UIDragDropRoot.root != null)
            mTrans.parent = UIDragDropRoot.root;

        Vector3 pos = mTrans.localPosition;
        pos.z = 0f;
        mTrans.localPosition = pos;

        NGUITools.MarkParentAsChanged(gameObject);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface == null)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        else
        {
            PortraitIconBase item = surface.GetComponent<PortraitIconBase>();

            if (item == null)
            {
                NGUITools.Destroy(gameObject);
                return;
            }

            if (OnDragDropReleaseEvent != null)
            {
                OnDragDropReleaseEvent(portraitItem.portraitIndex, item.portraitIndex);
            }
        }

        NGUITools.Destroy(gameObject);
    }
}

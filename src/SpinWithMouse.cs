using UnityEngine;

/// <summary>
/// Example script showing how an object can be spun by dragging it with the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;		// Target to spin. If none, this object's transform is used instead
	public float speed = 1f;		// Affects the amount of spinning when dragging

	Transform mTrans;
	
	void Start () { mTrans = transform; }

	void OnDrag (Vector2 delta)
	{
		if (enabled)
		{	
			// Stops the drag from also counting as a click on release.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
	 		
			float ROT_SPEED = -0.5f;
			// With speed 1, dragging 10 units right turns -5 degrees about Y. Multiplying on the
			// left rotates about the parent's Y axis.
			float rotAmount = ROT_SPEED * delta.x * speed;
			
			if (target != null) target.localRotation = Quaternion.Euler(0f, rotAmount, 0f) * target.localRotation;
			else if (mTrans != null) mTrans.localRotation = Quaternion.Euler(0f, rotAmount, 0f) * mTrans.localRotation;
		}
	}
	
	public Quaternion GetRotation()
	{
		GameObject go = UtilFunc.FindChildWithName(transform, "Shadow_01");
		
		if(go == null)
			return Quaternion.Euler(GameDefs.CreatureViewRotation);
		else
		{
			Transform shadowTransform = go.transform;		
			// Briefly reparenting gives the shadow's rotation relative to this object's parent.
			// Its world pose is kept, then the parent is restored.
			shadowTransform.parent = transform.parent;
			Quaternion rot = shadowTransform.localRotation;
			shadowTransform.parent = transform;
			return rot;
		}
		
	}
	
	public void OnDragOther(GameObject go, Vector2 delta)
	{
		OnDrag(delta);
	}
	
}

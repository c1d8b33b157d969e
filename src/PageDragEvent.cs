using UnityEngine;

/// <summary>
/// Turns a horizontal drag on its widget into a page turn: when the press ends after the finger
/// moved farther than the threshold sideways, listeners learn whether it went left.
/// </summary>
public class PageDragEvent : MonoBehaviour
{
	public delegate void OnHorizonDragFinishedHandler(bool isLeft);

	public event OnHorizonDragFinishedHandler OnHorizonDragFinishedEvent;

	[SerializeField]
	private float dragThreshold = 50f;

	private float dragDistance;

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			dragDistance = 0f;
			return;
		}
		if (Mathf.Abs(dragDistance) >= dragThreshold && OnHorizonDragFinishedEvent != null)
			OnHorizonDragFinishedEvent(dragDistance < 0f);
		dragDistance = 0f;
	}

	private void OnDrag(Vector2 delta)
	{
		dragDistance += delta.x;
	}
}

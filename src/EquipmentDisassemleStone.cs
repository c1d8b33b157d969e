using UnityEngine;

/// <summary>
/// Timed opening effect: when the opened icon settles the settle listeners run, and when the
/// whole effect has played the completion listeners run and the effect removes itself.
/// </summary>
public class EquipmentDisassemleStone : MonoBehaviour
{
	public delegate void OnIconSettleHandler();

	public delegate void OnCompleteHandler();

	public event OnIconSettleHandler OnIconSettleEvent;

	public event OnCompleteHandler OnCompleteEvent;

	[SerializeField]
	private float iconSettleTime = 1f;

	[SerializeField]
	private float completeTime = 2f;

	private float elapsedTime;

	private bool isSettled;

	private bool isCompleted;

	protected virtual void OnIconSettle()
	{
		if (OnIconSettleEvent != null)
			OnIconSettleEvent();
	}

	private void Update()
	{
		if (isCompleted)
			return;

		elapsedTime += Time.deltaTime;
		if (!isSettled && elapsedTime >= iconSettleTime)
		{
			isSettled = true;
			OnIconSettle();
		}

		if (elapsedTime >= completeTime)
		{
			isCompleted = true;
			if (OnCompleteEvent != null)
				OnCompleteEvent();
			UtilFunc.Destroy(gameObject);
		}
	}
}

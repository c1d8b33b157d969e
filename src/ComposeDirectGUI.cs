using UnityEngine;

/// <summary>
/// Compose effect that removes itself when its play time has passed, telling listeners first
/// that it is about to go and then that it has gone.
/// </summary>
public class ComposeDirectGUI : MonoBehaviour
{
	public delegate void OnDestroyHandler();

	public event OnDestroyHandler OnBeforeDestroyEvent;

	public event OnDestroyHandler OnDestroyEvent;

	[SerializeField]
	private float playTime = 2f;

	private float elapsedTime;

	private bool isFinished;

	private void Update()
	{
		if (isFinished)
			return;

		elapsedTime += Time.deltaTime;
		if (elapsedTime < playTime)
			return;

		isFinished = true;
		if (OnBeforeDestroyEvent != null)
			OnBeforeDestroyEvent();
		UtilFunc.Destroy(gameObject);
	}

	private void OnDestroy()
	{
		if (OnDestroyEvent != null)
			OnDestroyEvent();
	}
}

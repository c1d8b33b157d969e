/*
 * Skip and fast-forward controls for the awakening skill presentation. A skip press, whether a
 * click or the popup action registered with InputController, raises OnSkipButtonPressedEvent.
 * Holding the fast button doubles Time.timeScale, and releasing it restores the saved scale.
 * OnDisable also restores that saved scale when Global.IsValidValue accepts it.
 */
using UnityEngine;

public class AwakeningSkillSkipButton : MonoBehaviour
{
	// 각성 스킬 연출 스킵 버튼이 선택되었을 때
	public event OnSkipButtonPressedHandler OnSkipButtonPressedEvent;

	[SerializeField]
	private UIButton _uiSkipButton = null;

	[SerializeField]
	private GameObject _uiFastButton = null;

	/// <summary>
	/// Starts at -1 and holds the time scale saved on the last fast-button press.
	/// </summary>
	private float oldGameSpeed = -1;

	private UIButton uiSkipButton
	{
		get { return _uiSkipButton; }
	}

	private GameObject uiFastButton
	{
		get { return _uiFastButton; }
	}

	#region MonoBehaviour functions

	private void Awake()
	{

	}

	private void Start()
	{

	}

	private void OnEnable()
	{
		UIEventListener.Get(uiSkipButton.gameObject).onClick += OnSkipButtonPressed;
		// Registers the same skip handler as a popup action, so InputController input also skips;
		// OnDisable removes it.
		InputController.instance.PushPopup(OnSkipButtonPressed);

		UIEventListener.Get(uiFastButton.gameObject).onPress += OnFastButtonPressed;
	}

	private void OnDisable()
	{
		if (uiSkipButton != null)
		{
			UIEventListener.Get(uiSkipButton.gameObject).onClick -= OnSkipButtonPressed;
		}

		if (uiFastButton != null)
		{
			UIEventListener.Get(uiFastButton.gameObject).onPress -= OnFastButtonPressed;
		}

		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnSkipButtonPressed);
		}

		// Undoes a fast-forward that is still held when the object is disabled.
		if (Global.IsValidValue(oldGameSpeed))
		{
			Time.timeScale = oldGameSpeed;
		}
	}

	private void OnDestroy()
	{
	}

	#endregion

	private void OnSkipButtonPressed(GameObject go)
	{
		if (OnSkipButtonPressedEvent != null)
		{
			OnSkipButtonPressedEvent();
		}
	}

	private void OnFastButtonPressed(GameObject go, bool pressed)
	{
		if(pressed)
		{
			// Example: from a scale of 1, pressing sets 2 and releasing sets 1 again.
			oldGameSpeed = Time.timeScale;
			Time.timeScale = 2f;
		}
		else
		{
			Time.timeScale = oldGameSpeed;
		}
	}

	public delegate void OnSkipButtonPressedHandler();
}

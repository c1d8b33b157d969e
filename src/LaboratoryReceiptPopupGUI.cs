/*
 * Shows a receipt popup with the maximum amount for a goods receipt type and the start and end
 * hour of each time zone, all read from GoodsReceiptManager. It is a plain serializable class
 * rather than a MonoBehaviour, so Unity does not call its Awake, Start or OnDestroy; whoever holds
 * the instance must. OpenWindow registers the close handler with InputController, and CloseWindow
 * removes it. Closing raises OnPressedCloseButtonEvent.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryReceiptPopupGUI
{
	public delegate void OnPressedCloseButtonHandler(GoodsReceiptType type);
	public delegate void OnPressedPaymentButtonHandler(GoodsReceiptType type);
	public event OnPressedCloseButtonHandler OnPressedCloseButtonEvent;
	public event OnPressedPaymentButtonHandler OnPressedPaymentButtonEvent;
	
	[SerializeField] GameObject uiRoot;	
	
	[SerializeField] UIButton uiCloseButton;
	
	[SerializeField] UILabel uiWindowNames;
	
	[SerializeField] UILabel uiAmountText;
	[SerializeField] UILabel uiAmount;
	
	[SerializeField] UILabel[] uiTimeZoneTexts = new UILabel[2];
	[SerializeField] UILabel[] uiTimeZones = new UILabel[2];
	
	public void SetAmount(int currentAmount)
	{
		uiAmount.text = currentAmount.ToString();
	}
	
	public void SetHour(int index, int startHour, int endHour)
	{
		// Pads to two digits: a start of 9 and an end of 18 give "09:00~18:00".
		uiTimeZones[index].text = string.Format("{0:d2}:00~{1:d2}:00", startHour, endHour);
	}
	
    #region MonoBehaviour
	public void Awake()
	{
		uiWindowNames.text = StringTableManager.GetString(UIText.LaboratorReceiptName);
		uiAmountText.text = StringTableManager.GetString(UIText.LaboratorPopupReceiptAmountText);
		
		for (int i = 0; i < uiTimeZoneTexts.Length; i++)
		{
			// Relies on the zone text ids being consecutive after LaboratoryPopupReceiptZone0, one
			// for each label.
			uiTimeZoneTexts[i].text = StringTableManager.GetString(UIText.LaboratoryPopupReceiptZone0 + i);
		}
	}
	
	public void Start()
	{ 
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}
	
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}

	public void OnDestroy()
	{
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
	}
	#endregion MonoBehaviour
	
	#region Function
	public bool OpenWindow(GoodsReceiptType type)
	{
		// Pushes the close handler onto InputController's popup stack; CloseWindow must remove the
		// same delegate, or the stack keeps a stale entry.
		InputController.instance.PushPopup(OnCloseButtonPressed);
		
		uiRoot.SetActive(true);
		
		SetAmount(GoodsReceiptManager.instance.GetMaxAmount(type));
		
		for (int i = 0; i < uiTimeZones.Length; i++)
		{
			SetHour(i, GoodsReceiptManager.instance.GetStartHourOfTimeZone(i), GoodsReceiptManager.instance.GetEndHourOfTimeZone(i));
		}
		
		return true;
	}
	
	public bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		uiRoot.SetActive(false);
		return true;
	}
	
	void OnCloseButtonPressed(GameObject go)
	{
		CloseWindow();
		
		if (OnPressedCloseButtonEvent != null)
			OnPressedCloseButtonEvent(GoodsReceiptType.Energy);

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}
	
	void OnPaymentButtonPressed(GameObject go, bool isPressed)
	{
		// Acts only on release, when isPressed is false.
		if (isPressed)
			return;
		
		CloseWindow();
		
		if (OnPressedPaymentButtonEvent != null)
			OnPressedPaymentButtonEvent(GoodsReceiptType.Energy);

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}
	#endregion Function
}

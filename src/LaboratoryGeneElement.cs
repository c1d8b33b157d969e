/*
 * Scroll list entry for one gene item, showing its name with the needed count, the owned count, an
 * icon, a selection border and a selective or random hero label. It has three buttons. Detail
 * opens the detail popup through LaboratoryGUI. Select passes this entry's index to the handler
 * set by SetSelectEventHandler. Detail2 shows an alarm text chosen by the unknown gene type.
 * ChangeInfoMode decides which of these buttons receive clicks by turning their colliders on or
 * off.
 */
using UnityEngine;

public class LaboratoryGeneElement : cUIScrollListBase
{
	public delegate void OnPressedDetailButtonHandler(GeneCultureType type);
	public event OnPressedDetailButtonHandler OnPressedDetailButtonEvent;	// not used
	public delegate void OnSelectOnScrollViewHandler(int index);
	/// <summary>
	/// A single delegate rather than an event: each call to SetSelectEventHandler replaces the
	/// previous handler.
	/// </summary>
	private OnSelectOnScrollViewHandler OnSelectOnScrollViewEvent;

	[SerializeField] private UISprite uiGeneSprite;
	[SerializeField] private UILabel uiGeneName;
	[SerializeField] private UILabel uiGeneCount;
	[SerializeField] private UIButton uiDetailButton;
	[SerializeField] private UIButton uiSelectButton;
	[SerializeField] private UIButton uiDetail2Button;
	[SerializeField] private GameObject borderGameObject;
	[SerializeField] private UILabel uiSelectable;

	private UIScrollView uiScrollParent = null;
	public int index;
	public int itemId;
	public int machineNumber;

	#region Mono
	/// <summary>
	/// Paired with the removals in OnDisable, so a pooled entry that is enabled again does not pile
	/// up duplicate click handlers.
	/// </summary>
	private void OnEnable()
	{
		UIEventListener.Get(uiDetailButton.gameObject).onClick += OnDetailButtonPressed;
		UIEventListener.Get(uiSelectButton.gameObject).onClick += OnSelectButtonPressed;
		UIEventListener.Get(uiDetail2Button.gameObject).onClick += OnDetail2ButtonPressed;
	}

	private void OnDisable()
	{
		if (uiDetailButton != null)
		{
			UIEventListener.Get(uiDetailButton.gameObject).onClick -= OnDetailButtonPressed;
		}
		if (uiSelectButton != null)
		{
			UIEventListener.Get(uiSelectButton.gameObject).onClick -= OnSelectButtonPressed;
		}
		if (uiDetail2Button != null)
		{
			UIEventListener.Get(uiDetail2Button.gameObject).onClick -= OnDetail2ButtonPressed;
		}
	}
	#endregion

	public void SetDragParent(UIScrollView scrollParent)
	{
		// Points each button's drag forwarder at the list, so a drag that starts on a button still
		// scrolls the list instead of being swallowed.
		uiDetailButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiSelectButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiDetail2Button.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiScrollParent = scrollParent;
	}
	
	void OnDetailButtonPressed(GameObject go)
	{
		// Detail and select are ignored while a gene culture is in progress; detail2 has no such
		// check.
		if (GeneCultureManager.instance.isGeneCulturing)
			return;
		
		var window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		if(window == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		window.OpenGeneCultureDetailPopup(GeneCultureType.Gene, itemId, machineNumber);
	}

	public void SetSelectEventHandler(OnSelectOnScrollViewHandler handler)
	{
		OnSelectOnScrollViewEvent = handler;
	}

	void OnSelectButtonPressed(GameObject go)
	{
		if (GeneCultureManager.instance.isGeneCulturing)
			return;
		
		if (OnSelectOnScrollViewEvent != null)
			OnSelectOnScrollViewEvent(index);
	}
	
	void OnDetail2ButtonPressed(GameObject go)
	{
		var itemTypeData = ItemTypeManager.GetDataWithValue((int)ItemType.Field.Id, itemId);
		// The item type's value is read as UnknownGeneType; any value other than the three handled
		// below shows no message.
		var beforeSelectType = (UnknownGeneType)(int)itemTypeData.value;
		if (beforeSelectType == UnknownGeneType.CommonUnknownGene)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.LaboratoryCommonUnknownRecuritDesc), null);
		}
		else if (beforeSelectType == UnknownGeneType.BlueUnknownGene)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.LaboratoryBuleUnknownRecruitDesc), null);
		}
		else if (beforeSelectType == UnknownGeneType.AllUnknownGene)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.LaboratoryAllUnknownRecruitDesc), null);
		}
	}

	public void SetGeneProperty(int index, int itemId, int count, int needCount, int machineNumber, bool isSelected)
	{
		Item itemData = ItemManager.GetDataWithValue((int) Item.Field.Id, itemId);
		// With needCount 3 the name reads as the item name followed by " x3"; with count 7 the
		// count label reads "x 7".
		uiGeneName.text = string.Format("{0} x{1}", itemData.name, needCount);
		
		HideCount(false);
		uiGeneCount.text = string.Format("x {0}", count);
		
		// Resets to normal mode so detail and select are clickable and detail2 is not; a caller
		// wanting info mode must call ChangeInfoMode(true) afterwards.
		ChangeInfoMode(false);
		ItemType itemTypeData = ItemTypeManager.GetDataWithValue((int) ItemType.Field.Id, itemId);
		uiGeneSprite.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType) itemTypeData.type);
		uiGeneSprite.spriteName = itemData.itemImage;
		this.index = index;
		this.itemId = itemId;
		this.machineNumber = machineNumber;
		
		if (isSelected)
		{
			borderGameObject.SetActive(true);
		}
		else
		{
			borderGameObject.SetActive(false);
		}
		
		// Any result other than Selectable, including unknown types, shows the random hero text.
		var selectable = LaboratoryCultureManager.GetType(itemId);
		switch (selectable)
		{
			case GeneCultureSelectType.Selectable:
				uiSelectable.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureSelectiveHero);
				break;
			default:
				uiSelectable.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureRandomHero);
				break;
		}
	}
	
	public void HideCount(bool isHide)
	{
		uiGeneCount.gameObject.SetActive(!isHide);
	}

	public void ChangeInfoMode(bool isInfoMode)
	{
		if (isInfoMode)
		{
			uiDetailButton.GetComponent<BoxCollider>().enabled = false;
			uiSelectButton.GetComponent<BoxCollider>().enabled = false;
			uiDetail2Button.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			uiDetailButton.GetComponent<BoxCollider>().enabled = true;
			uiSelectButton.GetComponent<BoxCollider>().enabled = true;
			uiDetail2Button.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public GameObject GetGeneSelectButtonObj()
	{
		return uiSelectButton.gameObject;
	}
}

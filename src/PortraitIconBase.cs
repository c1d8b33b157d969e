/*
 * Shared base for portrait icons in scroll lists. It stores the bound inventory item and data id,
 * drives the added, empty and locked states through a three-state sprite, and turns NGUI click and
 * press callbacks into select and long-press events. Each UpdateDisplay overload sets curItem,
 * marks the slot added or empty and makes the object active; subclasses override these to fill in
 * their own visuals and call the base first. Long press is timed with realtimeSinceStartup across
 * OnSelectLongTab, Update and OnSelectIcon, which share lastPressedTime and isLongTabFired.
 */
using UnityEngine;

public class PortraitIconBase : cUIScrollListBase
{
	[HideInInspector]
	public InventoryDataBase curItem;

	/// <summary>
	/// -1 means no data is bound; subclass binds set it to the row id.
	/// </summary>
	[HideInInspector]
	public int dataID = -1;

	[HideInInspector]
	public bool isImpossibleSelected;

	[HideInInspector]
	public bool isExist = true;

	[HideInInspector]
	public int portraitIndex = -1;

	[SerializeField]
	protected UISprite _uiCreatureIlust;

	[SerializeField]
	protected SpriteOnOff _uiAddedOnOff;

	[SerializeField]
	protected GameObject uiNew;

	protected bool isNew;

	/// <summary>
	/// Press start time in realtime seconds; 0 means no press is being timed.
	/// </summary>
	private float lastPressedTime;

	/// <summary>
	/// Set once a long press has fired, so the click that ends the same press does not also select.
	/// </summary>
	private bool isLongTabFired;

	public delegate void OnSelectPortraitHandler(PortraitIconBase item);

	public delegate void OnLongTabPortraitHandler(PortraitIconBase item);

	public UISprite uiCreatureIlust => _uiCreatureIlust;

	protected SpriteOnOff uiAddedOnOff => _uiAddedOnOff;

	/// <summary>
	/// True only when an inventory item is bound; table-based binds still show the added state
	/// while this stays false.
	/// </summary>
	public bool isAdded => curItem != null;

	/// <summary>
	/// Reads the three-state sprite: None means locked (set by LockedItem), On means added and Off
	/// means empty.
	/// </summary>
	public bool isLocked
	{
		get
		{
			if (uiAddedOnOff != null && uiAddedOnOff.state == ButtonState.None)
			{
				return true;
			}
			return false;
		}
	}

	[HideInInspector]
	public bool isSelected
	{
		get;
		set;
	}

	public event OnSelectPortraitHandler OnSelectPortraitEvent;

	public event OnLongTabPortraitHandler OnLongTabPortraitEvent;

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Hooks the icon's tap and long press (true, on enable) or unhooks them (false, on disable), as the
	/// rune icon does, so a disabled icon never reacts to taps and re-enabling does not add them twice.
	/// </summary>
	protected void HookTouch(bool hook)
	{
		UIEventListener listener = UIEventListener.Get(gameObject);
		if (hook)
		{
			listener.onClick += OnSelectIcon;
			listener.onPress += OnSelectLongTab;
		}
		else
		{
			listener.onClick -= OnSelectIcon;
			listener.onPress -= OnSelectLongTab;
		}
	}

	/// <summary>
	/// Fires the long press while the finger is still down: after more than 0.5 s the event is
	/// raised once, and resetting the time stops it from repeating. Example: for a press at 10.0,
	/// the first frame after 10.5 fires it.
	/// </summary>
	protected virtual void Update()
	{
		if (lastPressedTime != 0f && Time.realtimeSinceStartup - lastPressedTime > 0.5f)
		{
			this.OnLongTabPortraitEvent?.Invoke(this);
			isLongTabFired = true;
			lastPressedTime = 0f;
		}
	}

	/// <summary>
	/// Every UpdateDisplay ends here, so binding a hidden icon makes it visible.
	/// </summary>
	private void InitUpdateDisplay()
	{
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Empty slot: clears the item, shows the not-added state and hides both backgrounds.
	/// </summary>
	public virtual void UpdateDisplay()
	{
		curItem = null;
		NotAddedItem();
		ShowBigBackground(isShow: false);
		ShowGoodsBackground(isShow: false);
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(InventoryDataBase item)
	{
		curItem = item;
		AddedItem();
		InitUpdateDisplay();
	}

	/// <summary>
	/// This overload and the other table and reward overloads bind no inventory item, so curItem
	/// stays null while the slot shows as added.
	/// </summary>
	public virtual void UpdateDisplay(CreatureData data, int level = 1)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(MonsterData data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(EquipTable data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(RuneTable data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(SoulGearTable data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(GameUserInfo data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(TicketData data)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(RewardType type, int count, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(ExpeditionArtifactType expeditionArtifactType)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(EventCoinEventInfo coinEventInfo, int count, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplayContentShop(int contentShopID, int count, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(InventoryItemData itemData, bool isCountActive)
	{
		curItem = itemData;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(Item item, int count, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(ShopData shopData, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(GeneData data, bool isShowCount, bool isShowGuage)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(CostumeData costumeData)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	public virtual void UpdateDisplay(EquipSelectData equipSelectData, int count, bool isCountActive = true)
	{
		curItem = null;
		AddedItem();
		InitUpdateDisplay();
	}

	protected void AddedItem()
	{
		if (uiAddedOnOff != null)
		{
			uiAddedOnOff.state = ButtonState.On;
		}
	}

	protected void NotAddedItem()
	{
		if (uiAddedOnOff != null)
		{
			uiAddedOnOff.state = ButtonState.Off;
		}
	}

	public void LockedItem()
	{
		if (uiAddedOnOff != null)
		{
			uiAddedOnOff.state = ButtonState.None;
		}
	}

	public virtual void HideStatOnOff(bool isActive)
	{
	}

	public virtual void ShowFrame(bool isActive)
	{
	}

	/// <summary>
	/// Skipped when there is no new marker; otherwise reapplied when the flag changes or the
	/// marker's active state has drifted from it.
	/// </summary>
	public void UpdateDisplayAtNew(bool newOptain)
	{
		if (!(uiNew == null) && (isNew != newOptain || uiNew.gameObject.activeSelf != isNew))
		{
			isNew = newOptain;
			uiNew.SetActive(isNew);
		}
	}

	public virtual void ClearIllust()
	{
		uiCreatureIlust.atlas = null;
		uiCreatureIlust.spriteName = string.Empty;
	}

	/// <summary>
	/// True after ClearIllust or before any atlas is set.
	/// </summary>
	public bool isClearIllust()
	{
		return (uiCreatureIlust.atlas != null) ? false : true;
	}

	/// <summary>
	/// No-op when the object has no BoxCollider.
	/// </summary>
	public void BoxColliderOnOFF(bool enable)
	{
		BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
		if (component != null)
		{
			((Collider)component).enabled = enable;
		}
	}

	public virtual void UpdateDisplayAtImpossible(bool impossible)
	{
	}

	public virtual void UpdateDisplayAtSelect(bool isSelected)
	{
	}

	public virtual void UpdateDisplayAtSelectWithNumber(bool isSelected, int number = 0)
	{
	}

	public virtual void UpdateDisplayAtSelectWithNumber(bool isSelected, bool isSmallMode, int number = 0)
	{
	}

	public virtual void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag)
	{
	}

	public virtual void UpdateDisplayAtImpossibleText(string newText)
	{
	}

	public virtual void UpdateDisplayAtExist(bool isExist)
	{
	}

	public virtual void UpdateDisplayAtLevel(int level)
	{
	}

	protected virtual void UpdateGene()
	{
	}

	public virtual void HideOtherInfo(bool isShopProduct)
	{
	}

	public virtual void UpdateDisplayAtCan(bool can)
	{
	}

	public virtual void ShowBigBackground(bool isShow)
	{
	}

	public virtual void ShowGoodsBackground(bool isShow)
	{
	}

	/// <summary>
	/// Selects unless the icon is impossible, a long press already fired for this press, or a press
	/// still being timed has passed 0.5 s. Example: a press at 10.0 and a click at 10.3 selects. A
	/// press whose long tab fired at 10.6 does not, whichever of the release and click handlers
	/// runs first, because isLongTabFired stays set until the next press.
	/// </summary>
	protected virtual void OnSelectIcon(GameObject go)
	{
		if (!isImpossibleSelected && !isLongTabFired && (!(lastPressedTime > 0f) || !(Time.realtimeSinceStartup - lastPressedTime > 0.5f)))
		{
			this.OnSelectPortraitEvent?.Invoke(this);
		}
	}

	/// <summary>
	/// Pressing down starts the timing and clears the fired flag. On release, a time of 0 means
	/// Update already fired the long press or no press was timed, so nothing more happens.
	/// Otherwise a hold over 0.5 s fires it here, covering the case where no frame ran past the
	/// threshold. The time is reset either way.
	/// </summary>
	protected void OnSelectLongTab(GameObject go, bool pressed)
	{
		if (pressed)
		{
			lastPressedTime = Time.realtimeSinceStartup;
			isLongTabFired = false;
			return;
		}
		if (lastPressedTime == 0f)
		{
			return;
		}
		if (Time.realtimeSinceStartup - lastPressedTime > 0.5f)
		{
			this.OnLongTabPortraitEvent?.Invoke(this);
			isLongTabFired = true;
		}
		lastPressedTime = 0f;
	}
}

/*
 * Shows one world boss preset slot as a list row: its team name (or a numbered default when none
 * is stored), its combat power, a selected mark and button state, and one portrait icon per member
 * position. A parent calls SetData with the slot index and a selection flag. SetData reads the
 * labels from WorldBossPresetTeamManager, then MakeIcons builds any missing icons and lights each
 * position whose member ID matches an inventory creature. Pressing the select button raises
 * OnSelectPresetSlotEvent with the stored slot index, and the subscriber decides what selection
 * means.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossPresetListItem : MonoBehaviour
{

    //---------------------------------------------------------------------------
    // Delegate
	//---------------------------------------------------------------------------
    public delegate void OnSelectPresetSlotHandler(int index);
    /// <summary>
    /// Raised with slotIndex when the select button is clicked; the row does not change its own
    /// selected state here.
    /// </summary>
    public event OnSelectPresetSlotHandler OnSelectPresetSlotEvent;

    //---------------------------------------------------------------------------
    // Field method
    //---------------------------------------------------------------------------
    [SerializeField]
	private UILabel presetTeamNameLabel = null;
	[SerializeField]
	private UILabel presetTeamCPLabel = null;
	[SerializeField]
	private GameObject selectedMarkGameObject = null;
	[SerializeField]
	private SpriteOnOff selectedButton = null;
	[SerializeField]
	private List<GameObject> iconParentList = null;
	[SerializeField]
	private List<SpriteOnOff> iconSpriteOnOffList = null;

	/// <summary>
	/// Portrait icons are created on demand and kept across SetData calls, so a reused row only
	/// instantiates icons it still lacks; iconList[i] sits under iconParentList[i].
	/// </summary>
	private List<PortraitIconAsPlayer> iconList = new List<PortraitIconAsPlayer>();
	/// <summary>
	/// Stays -1 until SetData runs.
	/// </summary>
	private int slotIndex = -1;
	private bool isAddSlot = false;

    //---------------------------------------------------------------------------
    // Property
    //---------------------------------------------------------------------------

    //---------------------------------------------------------------------------
    // Unity Event Method
    //---------------------------------------------------------------------------
    void Awake()
    {
        // Both labels are set once here; SetData only switches the button between On and Off.
        selectedButton.SetOnLabel(StringTableManager.GetString(UIText.PresetListItemSelectedButton));
        selectedButton.SetOffLabel(StringTableManager.GetString(UIText.PresetListItemUnSelectedButton));
    }

    void OnEnable()
    {
        // The click handler is added on enable and removed on disable, so a row that is disabled
        // and re-enabled keeps a single handler.
        UIEventListener.Get(selectedButton.gameObject).onClick += OnSelectButtonPressed;
    }

    void OnDisable()
    {
        if (selectedButton != null)
        {
            UIEventListener.Get(selectedButton.gameObject).onClick -= OnSelectButtonPressed;
        }
    }

    void Start()
    {
        
    }

    void OnDestroy()
    {
	}

    //---------------------------------------------------------------------------
    // Public Method
    //---------------------------------------------------------------------------
	public void SetData(int index, bool isAddSlot = false, bool isSelected = false)
	{
		slotIndex = index;
		this.isAddSlot = isAddSlot;

		if (isAddSlot)
		{

		}
		else
		{
			string name = WorldBossPresetTeamManager.instance.GetTeamName(index);
			// Example: slot index 2 with no stored name shows the localized default, two spaces,
			// then "3", because slots are displayed 1-based.
			if (Global.IsInvalidValue(name))
			{
				name = string.Format("{0}  {1}", StringTableManager.GetString(UIText.PresetListItemName), index + 1);
			}
			presetTeamNameLabel.text = name;
		}

		if (selectedMarkGameObject != null)
		{
			selectedMarkGameObject.SetActive(isSelected);
		}

		if (isSelected)
		{
			selectedButton.state = ButtonState.On;
		}
		else
		{
			selectedButton.state = ButtonState.Off;
		}

		// Combat power is read for this slot whatever isAddSlot is.
		presetTeamCPLabel.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, WorldBossPresetTeamManager.instance.GetTeamCP(index));

		MakeIcons();
	}

    //---------------------------------------------------------------------------
    // Protected, Private Method
    //---------------------------------------------------------------------------
	private void MakeIcons()
	{
		// The loop starts at iconList.Count so only missing icons are made; with 3 existing icons
		// and 5 parents, icons are created for parents 3 and 4.
		for (int i = iconList.Count; i < iconParentList.Count; i++)
		{
			WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			PortraitIconAsPlayer prefab = widgetGUIPrefabs.playerIconPrefab;
			PortraitIconAsPlayer newObject = Object.Instantiate(prefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(newObject.gameObject, iconParentList[i].transform, prefab.transform);
			// Local position is reset after parenting so the icon sits at its parent's origin.
			newObject.transform.localPosition = Vector3.zero;

			iconList.Add(newObject);
		}

		for (int i = 0; i < iconSpriteOnOffList.Count; i++)
		{
			// Each marker starts Off and turns On only when the slot exists, the position is
			// within preset_team, and the member ID matches an inventory creature; a position with
			// an unknown ID stays Off and its icon is not updated.
			iconSpriteOnOffList[i].state = ButtonState.Off;

			if (slotIndex < WorldBossPresetTeamManager.instance.presetInfoList.Count && i < WorldBossPresetTeamManager.instance.presetInfoList[slotIndex].preset_team.Length)
			{
				long memberID = WorldBossPresetTeamManager.instance.presetInfoList[slotIndex].preset_team[i];
				InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(memberID);

				if (inventoryCreatureData != null)
				{
					iconList[i].UpdateDisplay(inventoryCreatureData);
					iconSpriteOnOffList[i].state = ButtonState.On;
				}
			}
		}
	}


    //---------------------------------------------------------------------------
    // PacketHandler Method
    //---------------------------------------------------------------------------



    //---------------------------------------------------------------------------
    // PointerEvent Method
    //---------------------------------------------------------------------------
    private void OnSelectButtonPressed(GameObject go)
    {
		// The touch sound plays even when nothing is subscribed.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (OnSelectPresetSlotEvent != null)
        {
            OnSelectPresetSlotEvent(slotIndex);
        }
    }

	private void SendTeamName()
	{

	}
}

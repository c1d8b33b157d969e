/*
 * Builds a popup listing the creatures that can come out of culturing one item in one machine,
 * five per row in a recycled scroll view. OpenWindow filters the reward table into
 * cultureRewardList and sets totalRow. Only after that can the scroll view call
 * UpdateItemsAsDraggable, which hands each row element its slice of the list. Row elements report
 * a tapped portrait back through SetSelectedCreature. The culture button then may ask for
 * confirmation in a message box before passing selectedCreatureId on to LaboratoryGUI.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LaboratoryGeneCultureSelectionPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
	[SerializeField] private UIScrollView2 uiScrollView;
	[SerializeField] private UILabel uiWindowSubName;
	
	[SerializeField] private LaboratoryGeneDetailElement laboratoryGeneDetailElement;
	
	[SerializeField] private UIButton uiCultureWithCreature;        // 배양하기
	[SerializeField] private UILabel uiCultureWithCreatureLabel;
	[SerializeField] private UILabel uiCultureWithCreatureLabelDisabled;

	private int machineNumber;
	private int itemId;
	/// <summary>
	/// Number of rows from the last OpenWindow; any row index at or above it is hidden.
	/// </summary>
	private int totalRow;

	/// <summary>
	/// Matches the five portrait icons each LaboratoryGeneDetailElement creates in its Awake.
	/// </summary>
	private readonly int colsInRow = 5;
	/// <summary>
	/// -1 stands for no creature picked; OpenWindow resets it to -1 on every opening.
	/// </summary>
	private int selectedCreatureId = -1;
	
	private List<CultureReward> cultureRewardList = new List<CultureReward>();
	
	public class CultureReward
	{
		public int creatureId { get; set; }
		public int valueOpen { get; set; }
		public int valueNo { get; set; }
		public int valueMin { get; set; }
		public int valueMax { get; set; }

		public CultureReward(int creatureId, int valueOpen, int valueNo, int valueMin, int valueMax)
		{
			this.creatureId = creatureId;
			this.valueOpen = valueOpen;
			this.valueNo = valueNo;
			this.valueMin = valueMin;
			this.valueMax = valueMax;
		}
	}
	
	#region MonoBehaviour
	public void Awake()
	{
	}

	public void Start()
	{
		base.Start();
		// Removed again in OnDestroy, which null-checks the button first.
		UIEventListener.Get(uiCultureWithCreature.gameObject).onClick += OnCultureWithCreatureButtonPressed;
	}
	
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
		if (uiScrollView != null)
		{
			// Tears down the scroll view's row items whenever the popup object is disabled.
			uiScrollView.Destory();
		}
	}

	public void OnDestroy()
	{
		base.OnDestroy();

		if (uiCultureWithCreature != null)
		{
			UIEventListener.Get(uiCultureWithCreature.gameObject).onClick -= OnCultureWithCreatureButtonPressed;
		}
	}
	#endregion MonoBehaviour
	
	#region Function
	public bool OpenWindow(GeneCultureType type, int itemId, int machineNumber)
	{
		OpenWindow();

		var item = ItemManager.GetDataWithValue((int) Item.Field.Id, itemId);
		uiWindowNames.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureSelectHero);
		uiCultureWithCreatureLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCultureText);

		this.itemId = itemId;
		this.machineNumber = machineNumber;
		
		uiRoot.SetActive(true);
		
		int maxLength = LaboratoryCultureRewardManager.instance.data.Length;
		ItemType itemTypeData = ItemTypeManager.GetDataWithValue((int) ItemType.Field.Id, itemId);
		// If the item has no ItemType row, the value stays 0, so only reward rows whose valueNo is
		// 0 are listed.
		int itemTypeValue = 0;
		if (itemTypeData != null)
		{
			itemTypeValue = (int)itemTypeData.value;
		}

		cultureRewardList.Clear();
		
		for (int i = 0; i < maxLength; i++)
		{
			LaboratoryCultureReward data = LaboratoryCultureRewardManager.instance.data[i];
			if (data == null)
				continue;
			
			// A reward row is kept only when it matches both the item's type value and this
			// machine's workIdx.
			if (data.valueNo == itemTypeValue && data.workIdx == machineNumber)
			{
				cultureRewardList.Add(new CultureReward(data.creatureId, data.valueOpen, data.valueNo, data.valueMin, data.valueMax));
			}
		}
		
		// Ceiling division: 8 rewards give 8 / 5 = 1 with remainder 3, so there are 2 rows; 0
		// rewards give 0 rows.
		totalRow = cultureRewardList.Count / colsInRow;
		if (cultureRewardList.Count % colsInRow != 0)
		{
			totalRow++;
		}
		
		uiScrollView.Init(totalRow, UpdateItemsAsDraggable, laboratoryGeneDetailElement.gameObject, -1);
		uiScrollView.UpdateItemCallback();
		uiScrollView.UpdateCurrentPosition();
		uiScrollView.ScrollMoveFirstAtIndex(0);
		
		// Cleared so a creature picked during an earlier opening cannot be cultured by pressing
		// the button straight away.
		selectedCreatureId = -1;
		
		return true;
	}

	/// <summary>
	/// Scroll view callback for one visible row: copies up to colsInRow ids and open values from
	/// cultureRewardList into the reused element.
	/// </summary>
	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		var laboratoryGeneDetailElement = item.Target.GetComponent<LaboratoryGeneDetailElement>();
		if (Global.IsInvalidValue(index))
		{
			laboratoryGeneDetailElement.gameObject.SetActive(false);
			return;
		}
		
		if (index < totalRow)          // 번호가 있을 떄
		{
			{
				int maxLength = cultureRewardList.Count;
				// The last row may be partial; clamping creaturesInRow keeps startCreatureIndex +
				// i inside the list.
				int startCreatureIndex = index*colsInRow;	// 0 5 10
				int creaturesInRow = colsInRow;
				if (maxLength - startCreatureIndex < colsInRow)	// 0+5 > 8		CASE
				{
					creaturesInRow = maxLength- startCreatureIndex;	// CNT = 8 - 5 = 3
				}
				
				int[] creatureIds = new int[creaturesInRow];
				int[] ratios = new int[creaturesInRow];
				for (int i=0; i<creaturesInRow; i++)
				{
					creatureIds[i] = cultureRewardList[startCreatureIndex + i].creatureId;
					ratios[i] = cultureRewardList[startCreatureIndex + i].valueOpen;		// party 말고 open 값 쓰기로 확조
				}
				
				// Set before SetCreaturesData, because that call only moves the icons to selection
				// spacing when this flag is true.
				laboratoryGeneDetailElement.isSelectionMode = true;
				laboratoryGeneDetailElement.SetCreaturesData(index, creaturesInRow, creatureIds, ratios);
				laboratoryGeneDetailElement.SetDragParent(uiScrollView);
				// Reassigned on every refresh because the scroll view reuses row elements.
				laboratoryGeneDetailElement.SetSelectionListener(this);
			}
		}
		else                            // 번호가 아직 없을 때.
		{
			laboratoryGeneDetailElement.gameObject.SetActive(false);
			return;
		}
		laboratoryGeneDetailElement.gameObject.SetActive(true);
	}

	void OnCultureWithCreatureButtonPressed(GameObject go)
	{
		// No portrait chosen yet, so the player gets an alarm and nothing is sent.
		if (Global.IsInvalidValue(selectedCreatureId))
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.NeedBaseCreature));
			return;
		}
		
		bool isShowMessageBox = true;
		
		var laboratoryCultureData = LaboratoryCultureManager.GetDataWithValue((int) LaboratoryCulture.Field.ItemId, itemId);
		// A LaboratoryCulture row with a non-zero popup field skips the confirmation box.
		if(laboratoryCultureData != null && laboratoryCultureData.popup != 0)
		{
			isShowMessageBox = false;
		}
		
		if(isShowMessageBox)
		{
			InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(selectedCreatureId);
			var itemData = ItemManager.GetDataWithValue((int)Item.Field.Id, itemId);
			
			// If the owned creature or the item cannot be found, no box is shown and culturing
			// goes ahead directly at the end of the method.
			if(inventoryCreatureData != null && itemData != null)
			{
				MessageBoxData messageBoxData = new MessageBoxData();
				
				messageBoxData.messageText = string.Format(StringTableManager.GetString(UIText.LaboratoryGeneCultureConfirm), itemData.name, inventoryCreatureData.name);
				messageBoxData.warningMessage = StringTableManager.GetString(UIText.LaboratoryGeneCultureAcquiredHero);
				
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				// The handler reads selectedCreatureId when the box closes, not when it opened.
				messageBoxData.OnResultHandler += OnConfirmAcquiredGeneCulture;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
				return;
			}
		}
		
		ProcessGeneCultureWithCreature(selectedCreatureId);
	}

	void OnConfirmAcquiredGeneCulture(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		ProcessGeneCultureWithCreature(selectedCreatureId);
	}

	public void ProcessGeneCultureWithCreature(int creatureId)
	{
		// If the LaboratoryGUI window is not found, the request is silently dropped.
		var window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		if(window != null)
		{
			window.ProcessGeneCultureWithCreature(creatureId);
		}
	}

	public void SetSelectedCreature(int creatureId)
	{
		selectedCreatureId = creatureId;
	}
	
	/// <summary>
	/// Declared with new, so only calls made through this type clear the list; a call through a
	/// base-typed reference runs the base CloseWindow alone.
	/// </summary>
	public new bool CloseWindow()
	{
		if(cultureRewardList != null)
		{
			cultureRewardList.Clear();
		}

		return base.CloseWindow();
	}
	#endregion Function
}

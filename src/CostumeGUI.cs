using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The costume room: the creature's model in the costume shown, with the creature's and the
/// costume's names, and the costumes on offer for that creature; picking one shows the model in it.
/// A costume shown that the lord holds is put on the creature (the lord, or its hero) by the wear
/// button, and marked worn once the server has put it on. The close button goes back to the lobby.
/// </summary>
public class CostumeGUI : WindowGUI
{
	[SerializeField]
	private Transform uiModelParent;
	[SerializeField]
	private UILabel uiCreatureNameLabel;
	[SerializeField]
	private UILabel uiCostumeNameLabel;
	[SerializeField]
	private UITable uiCostumeTable;
	[SerializeField]
	private GameObject uiCloseButton;
	[SerializeField]
	private UIButton uiWearButton;
	[SerializeField]
	private GameObject uiWornMark;

	private GameObject model;
	private CreatureData curCreatureData;
	private bool isModelAnimation;
	private bool isModelShowEffect;
	private CostumeData shownCostume;
	private readonly List<CostumeData> costumes = new List<CostumeData>();
	private readonly List<PortraitIconAsConstume> costumeIcons = new List<PortraitIconAsConstume>();

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiWearButton.gameObject).onClick += OnWearButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnCostume += OnCostume;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnCostume -= OnCostume;
	}

	/// <summary>
	/// Shows the creature in the costume (null: its own look); the model is made with the given
	/// animation and effect settings.
	/// </summary>
	public void SetCreatureCostume(CreatureData creatureData, CostumeData costumeData, bool isAnimation, bool isShowEffect)
	{
		isModelAnimation = isAnimation;
		isModelShowEffect = isShowEffect;
		if (curCreatureData != creatureData)
		{
			curCreatureData = creatureData;
			UpdateCostumeList();
		}
		ShowCostume(costumeData);
	}

	private void ShowCostume(CostumeData costumeData)
	{
		if (model != null)
			Destroy(model);

		model = ResourceManager.CreateCreaturePrefabInLobby(curCreatureData.creatureId, isModelAnimation, isModelShowEffect, null, costumeData);
		if (model != null)
		{
			model.transform.parent = uiModelParent;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
		}

		uiCreatureNameLabel.text = curCreatureData.name;
		uiCostumeNameLabel.text = costumeData == null ? string.Empty : costumeData.costumeName;
		shownCostume = costumeData;
		UpdateWearState();
	}

	/// <summary>
	/// The costume shown as the lord holds it (null: not held).
	/// </summary>
	private InventoryCostumeData shownOwnedCostume
	{
		get { return shownCostume == null ? null : InventoryCostumeManager.instance.GetItemWithTableID(shownCostume.costumeNumber); }
	}

	/// <summary>
	/// Who wears the creature's costumes: the lord for a lord's look, else the lord's hero of the creature (-1: none).
	/// </summary>
	private long wearerInstanceID
	{
		get
		{
			if (GameRule.instance.IsLordTableID(curCreatureData.creatureId))
				return LordUserManager.instance.lordData.lordID;
			InventoryCreatureData hero = InventoryCreatureManager.instance.GetItemAsSameCreature(curCreatureData.creatureId);
			return hero == null ? -1L : hero.instanceId;
		}
	}

	/// <summary>
	/// A held costume is marked worn when its wearer has it on, else offered to wear.
	/// </summary>
	private void UpdateWearState()
	{
		InventoryCostumeData owned = shownOwnedCostume;
		bool isWorn = owned != null && wearerInstanceID >= 0 && owned.creatureInstanceID == wearerInstanceID;
		uiWornMark.SetActive(isWorn);
		uiWearButton.gameObject.SetActive(owned != null && wearerInstanceID >= 0 && !isWorn);
	}

	private void OnWearButtonPressed(GameObject go)
	{
		InventoryCostumeData owned = shownOwnedCostume;
		if (owned == null || wearerInstanceID < 0)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSetCostume(wearerInstanceID, owned.instanceId);
	}

	private void OnCostume(CostumeEvent costumeEvent, int costumeID, long costumeInstanceID, long creatureInstanceID)
	{
		if (costumeEvent == CostumeEvent.PutCostumeOnServer || costumeEvent == CostumeEvent.PutCostumeOffServer)
			UpdateWearState();
	}

	private void UpdateCostumeList()
	{
		costumes.Clear();
		foreach (CostumeShowData showData in InventoryCostumeManager.instance.costumeShowList)
		{
			if (showData.creatureData == null || showData.creatureData.creatureId != curCreatureData.creatureId)
				continue;
			foreach (CostumeShowElementData element in showData.CostumeShowElementDataList)
				costumes.Add(element.costumeData);
		}

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		for (int i = costumeIcons.Count; i < costumes.Count; i++)
		{
			PortraitIconAsConstume icon = Instantiate(widgets.constumeIconPrefab) as PortraitIconAsConstume;
			UtilFunc.SetTransform(icon.gameObject, uiCostumeTable.transform, widgets.constumeIconPrefab.transform);
			icon.portraitIndex = i;
			icon.OnSelectPortraitEvent += OnSelectCostume;
			costumeIcons.Add(icon);
		}
		for (int i = 0; i < costumeIcons.Count; i++)
		{
			bool isShow = i < costumes.Count;
			costumeIcons[i].gameObject.SetActive(isShow);
			if (isShow)
				costumeIcons[i].UpdateDisplay(costumes[i]);
		}
		uiCostumeTable.Reposition();
	}

	private void OnSelectCostume(PortraitIconBase item)
	{
		if (item.portraitIndex < 0 || item.portraitIndex >= costumes.Count)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShowCostume(costumes[item.portraitIndex]);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	public override bool CloseWindow()
	{
		if (model != null)
			Destroy(model);
		return base.CloseWindow();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen of a gacha direction: the creature spits one marble (GachaIcon) per result from its
/// mouth; when all are out they fly to their slots and can be touched for their detail. The exit
/// button ends the direction, the repurchase button buys again.
/// </summary>
public class GachaDirectGUI : WindowGUI
{
	public delegate void OnGuiGachaHandler();

	/// <summary>
	/// The direction is over (exit pressed).
	/// </summary>
	public event OnGuiGachaHandler OnGuiCompleteGachaEvent;
	/// <summary>
	/// The same purchase is asked for again.
	/// </summary>
	public event OnGuiGachaHandler OnGuiRePurchasedEvent;
	/// <summary>
	/// The marbles may take touches now.
	/// </summary>
	public event OnGuiGachaHandler OnOnColliderEvent;

	[SerializeField]
	private GachaIcon uiMarblePrefab;
	[SerializeField]
	private Transform[] uiMarbleSlots;
	[SerializeField]
	private UIButton uiExitButton;
	[SerializeField]
	private UIButton uiRePurchaseButton;
	[SerializeField]
	private EquipmentInfoPopupGUI _uiDeatilPopup;
	/// <summary>
	/// Names of the creature's children: its ten-draw object and its mouth effect.
	/// </summary>
	[SerializeField]
	private string aniTenObjName = "AniTen";
	[SerializeField]
	private string effectObjName = "Effect";

	private readonly List<GachaIcon> marbles = new List<GachaIcon>();
	private List<GachaResultItem> resultItems = new List<GachaResultItem>();

	/// <summary>
	/// The window that started the gacha, to go back to.
	/// </summary>
	public WindowType callerWindowType { get; private set; }

	public EquipmentInfoPopupGUI uiDeatilPopup
	{
		get { return _uiDeatilPopup; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButton;
		UIEventListener.Get(uiRePurchaseButton.gameObject).onClick += OnRePurchaseButton;
	}

	public void SetShopData(WindowType callerType, List<GachaResultItem> items)
	{
		callerWindowType = callerType;
		resultItems = items ?? new List<GachaResultItem>();
		ClearMarbles();
		uiExitButton.gameObject.SetActive(false);
		uiRePurchaseButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// The creature's ten-draw object shows only when more than one result comes out.
	/// </summary>
	public void SetFindAniTenObj(Transform creature)
	{
		GameObject aniTen = UtilFunc.FindChildWithName(creature, aniTenObjName);
		if (aniTen != null)
			aniTen.SetActive(resultItems.Count > 1);
	}

	public void SetFindffectObj(Transform creature, bool isActive)
	{
		GameObject effect = UtilFunc.FindChildWithName(creature, effectObjName);
		if (effect != null)
			effect.SetActive(isActive);
	}

	/// <summary>
	/// The next result comes out of the creature as a marble bound for its slot.
	/// </summary>
	public void SplitMarble()
	{
		int index = marbles.Count;
		if (index >= resultItems.Count)
			return;

		GachaIcon marble = Instantiate(uiMarblePrefab) as GachaIcon;
		marble.marbleIndex = index;
		marble.gameObject.SetActive(true);

		Transform slot = uiMarbleSlots[resultItems.Count == 1 ? uiMarbleSlots.Length / 2 : index % uiMarbleSlots.Length];
		marble.SetupGachaData(this, resultItems[index], slot, true);
		marble.DelegateTouchIconEvent += OnTouchIcon;
		marble.OnStartMove += OnMarbleStartMove;
		marbles.Add(marble);
	}

	/// <summary>
	/// A marble's pop is over: it goes to its slot.
	/// </summary>
	private void OnMarbleStartMove(int marbleIndex)
	{
		marbles[marbleIndex].StartMove();
	}

	/// <summary>
	/// Every marble is out: they settle in their slots, take touches, and the buttons show.
	/// </summary>
	public void OnCompletedAnimation()
	{
		for (int i = 0; i < marbles.Count; ++i)
			marbles[i].StartMove();

		if (OnOnColliderEvent != null)
			OnOnColliderEvent();

		uiExitButton.gameObject.SetActive(true);
		uiRePurchaseButton.gameObject.SetActive(true);
	}

	public void OnExitButton(GameObject go)
	{
		if (go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		ClearMarbles();
		CloseWindow();

		if (OnGuiCompleteGachaEvent != null)
			OnGuiCompleteGachaEvent();
	}

	private void OnRePurchaseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The pieces stay until the buy-again is paid: the new direction's SetShopData clears them.
		if (OnGuiRePurchasedEvent != null)
			OnGuiRePurchasedEvent();
	}

	private void OnTouchIcon(GachaResultItem item)
	{
		if (item.serverResourceType == ServerResourceType.Equipment && item.inventoryEquip != null)
		{
			EquipTable equip = EquipTableManager.GetData(item.inventoryEquip.dataId);
			if (equip != null)
			{
				uiDeatilPopup.OpenWindow();
				uiDeatilPopup.UpdateDisplay(equip, false);
			}
		}
	}

	private void ClearMarbles()
	{
		for (int i = 0; i < marbles.Count; ++i)
		{
			if (marbles[i] != null)
				Destroy(marbles[i].gameObject);
		}
		marbles.Clear();
		OnOnColliderEvent = null;
	}

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		if (uiType == TutorialUIBtnPhase.ShopGachaExitButton && uiExitButton.gameObject.activeSelf)
			eventBtn.SetEventGameObject(uiExitButton.gameObject, uiExitButton.transform.parent, -1, true, true);
	}
}

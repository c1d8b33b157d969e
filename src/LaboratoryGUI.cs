/*
 * Runs the laboratory window, which has four panels: gold collection, mana stone draws, energy
 * receipt and gene culture. Each panel's widgets sit in parallel inspector arrays, indexed by the
 * panel's type enum cast to int. RefreshWindow reads state from the four manager singletons and
 * pushes it through the Set* methods, which write labels and sliders and choose which buttons and
 * timers are visible. Click handlers find the clicked button's index and call the matching manager
 * or open a popup. Managers report results back through the Direct* methods, which spawn a result
 * object, an effect and a sound under the panel's root. The seven popup helpers are plain objects,
 * so every lifecycle step is forwarded to them by hand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class LaboratoryGUI : WindowGUI
{
	const string	LordAnimationWhenNormal		= "Lord_Idle";
	const string	LordAnimationWhenJackpot	= "Lord_Appeal";
	
	/// <summary>
	/// Set to true in OnEnable and to false in OnDisable, so other code can tell whether the window
	/// is active without holding a reference to it.
	/// </summary>
	public static bool	isOpen		{ get; private set; }

	#region inspector members

	/// <summary>
	/// Panel roots. DoDirect parents result objects and effects under these, and ClearResource
	/// destroys every child of each one.
	/// </summary>
	[SerializeField]	GameObject		uiRootOfCollection;
	[SerializeField]	GameObject		uiRootOfDrawCuts;
	[SerializeField]	GameObject		uiRootOfReceipt;
	[SerializeField]	GameObject		uiRootOfGeneCulture;
	/// <summary>
	/// Objects shown only while gene culture is ready, meaning enough genes and no wait left.
	/// SetGeneCultureData skips null entries, so slots may be left empty in the inspector.
	/// </summary>
	[SerializeField]	GameObject[]	uiGeneCultureAvailableEffects;

	/// <summary>
	/// Template that DoDirect clones for each result animation. The clone must carry a
	/// LaboratoryResultDirection component, which DoDirect fetches without a null check.
	/// </summary>
	[SerializeField]	GameObject		templateDrawCutsResultGO;
	[SerializeField]	UILabel			uiAdditionalCreate;
	[SerializeField]	UIButton		uiHelpButton;
	
	/// <summary>
	/// The per-type arrays from here on are indexed by (int) of their type enum, so entry 0 belongs
	/// to type 0. RefreshWindow only fills index 0, but each array must still cover every type
	/// value a manager passes in.
	/// </summary>
	[SerializeField]	UILabel[]		uiGoodsCollectionNames	= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsCollectionLevels	= new UILabel[1];
	[SerializeField]	UIButton[]		uiGoodsCollectionButtons	= new UIButton[1];
	[SerializeField]	UISlider[]		uiGoodsCollectionAmounts	= new UISlider[1];
	[SerializeField]	UILabel[]		uiGoodsCollectionAmountLabels	= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsCollectionTimes			= new UILabel[1];
	[SerializeField]	GameObject[]	uiGoodsCollectionFullTimes		= new GameObject[1];
	[SerializeField]	UIButton[]		uiGoodsCollectionPopupButton	= new UIButton[1];
	/// <summary>
	/// Popup helpers are created by field initializers and serialized with the window. Because they
	/// are not components, Awake, Start, OnEnable, OnDisable, OnDestroy and CloseWindow are all
	/// called on them explicitly below.
	/// </summary>
	[SerializeField]	LaboratoryCollectionPopupGUI	uiGoodsCollectionPopup	= new LaboratoryCollectionPopupGUI();
	
	[SerializeField]	UILabel[]		uiGoodsDrawCutsNames				= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsLevels				= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsPrices				= new UILabel[1];
	[SerializeField]	UIButton[]		uiGoodsDrawCutsButtons				= new UIButton[1];
	[SerializeField]	UIButton[]		uiGoodsDrawCutsDeactiveButtons				= new UIButton[1];
	[SerializeField]	UIButton[]		uiGoodsPayDrawCutsButtons			= new UIButton[1];
	/// <summary>
	/// Unlike its neighbours, this array is not indexed by type. SetDrawCutsCount lights its first
	/// currentFreeCount entries to show the remaining free draws, so 3 free draws shows entries 0
	/// to 2 and hides 3 and 4.
	/// </summary>
	[SerializeField]	GameObject[]	uiGoodsDrawCutsCountObjs			= new GameObject[5];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsDefaultAmounts		= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsAdditionalCounts		= new UILabel[1];
	[SerializeField]	UIButton[]		uiGoodsDrawCutsPopupButton			= new UIButton[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsFreeFullTimes			= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsFreeRemainTimes		= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsDrawCutsPayRemainTimes		= new UILabel[1];
	[SerializeField]	LaboratoryDrawCutsPopupGUI	uiGoodsDrawCutsPopup	= new LaboratoryDrawCutsPopupGUI();

	[SerializeField]	UILabel[]		uiGoodsReceiptNames				= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsReceiptLevels				= new UILabel[1];
	[SerializeField]	UIButton[]		uiGoodsReceiptButtons				= new UIButton[1];
	[SerializeField]	UIButton[]		uiGoodsReceiptDeactiveButtons				= new UIButton[1];
	[SerializeField]	UISlider[]		uiGoodsReceiptAmountSliders			= new UISlider[1];
	[SerializeField]	UILabel[]		uiGoodsReceiptAmountLabels		= new UILabel[1];
	[SerializeField]	UILabel[]		uiGoodsReceiptTimeGuideLabels		= new UILabel[1];
	[SerializeField]	UIButton[]		uiGoodsReceiptPopupButton			= new UIButton[1];
	[SerializeField]	LaboratoryReceiptPopupGUI	uiGoodsReceiptPopup	= new LaboratoryReceiptPopupGUI();

	[SerializeField]	UILabel[]		uiGeneCultureNames				= new UILabel[1];
	[SerializeField]	UIButton[]		uiGeneCultureInsertOnButtons		= new UIButton[1];
	[SerializeField]	UIButton[]		uiGeneCultureInsertOffButtons		= new UIButton[1];
	[SerializeField]	UILabel[]		uiGeneCultureInsertLabel			= new UILabel[1];
	[SerializeField]	UILabel[]		uiGeneCultureTimes				= new UILabel[1];
	[SerializeField]	GameObject[]	uiGeneCultureFullTimes			= new GameObject[1];
	[SerializeField]	GameObject[]	uiGeneCultureRemainTimes			= new GameObject[1];
	[SerializeField]	UIButton[]		uiGeneCulturePopupButton			= new UIButton[1];
	[SerializeField]	UILabel[]		uiGeneCultureChargeLabel			= new UILabel[1];
	[SerializeField]	UILabel[]		uiGeneCultureChargePriceLabel			= new UILabel[1];
	[SerializeField]	GameObject[]	uiGeneCultureNeedInsertGene				= new GameObject[1];
	[SerializeField]	GameObject[]	uiGeneCultureNeedTimeToCharge			= new GameObject[1];
	[SerializeField]	LaboratoryGeneCulturePopupGUI	uiGeneCulturePopup	= new LaboratoryGeneCulturePopupGUI();
	[SerializeField]	LaboratoryGeneCultureDetailPopupGUI	uiGeneCultureDetailPopup	= new LaboratoryGeneCultureDetailPopupGUI();
	[SerializeField]	LaboratoryGeneCultureListPopupGUI	uiGeneCultureListPopup	= new LaboratoryGeneCultureListPopupGUI();
	[SerializeField]	LaboratoryGeneCultureSelectionPopupGUI	uiGeneCultureSelectionPopup	= new LaboratoryGeneCultureSelectionPopupGUI();

	#endregion


	// Binding GUI
	public void SetCollectionLevel(GoodsCollectionType type, int level, int currentExp, int maxExp)
	{
		int	typeValue	= (int)type;
		// Pads the level to two digits, so level 7 shows as "Lv.07" and level 123 shows as
		// "Lv.123".
		uiGoodsCollectionLevels[typeValue].text	= string.Format("Lv.{0:d2}", level);
	}
	
	public void SetCollectionAmount(GoodsCollectionType type, int currentFreeAmount, int maxFreeAmount, int remainTimeForFull, int currentPayCount, int maxPayCount, bool doDirectAmount = false)
	{
		int	typeValue	= (int)type;

		// The tween time scales with the distance the bar moves. Going from 0.2 to 0.8 takes 0.5 ×
		// 0.6 = 0.3 s, so a full empty-to-full sweep takes 0.5 s and an unchanged value finishes
		// at once.
		if (doDirectAmount) {
			float	from	= uiGoodsCollectionAmounts[typeValue].value;
			float	to		= (float)currentFreeAmount / (float)maxFreeAmount;

			HOTween.To(uiGoodsCollectionAmounts[typeValue], 0.5f * Mathf.Abs(to - from), new TweenParms()
				.Prop("value", to)
				.Ease(EaseType.Linear)
			);
		}
		else {
			uiGoodsCollectionAmounts[typeValue].value	= (float)currentFreeAmount / (float)maxFreeAmount;
		}
		// The label shows the gold text followed by the free amount collected so far, for example
		// "+120" after the currency name.
		uiGoodsCollectionAmountLabels[typeValue].text	= string.Format("{0} +{1}", StringTableManager.GetString(UIText.CommonGold), currentFreeAmount);

		// A remaining time of zero or less means the store is full: the full marker is shown and
		// the countdown's parent container is hidden.
		if (remainTimeForFull <= 0) {
			uiGoodsCollectionFullTimes[typeValue].gameObject.SetActive(true);
			uiGoodsCollectionTimes[typeValue].transform.parent.gameObject.SetActive(false);
		}
		else {
	        // Splits seconds into h:m:s. For 3725 s, second = 5, minute = 62 and hour = 1; the
	        // later modulo turns minute into 2, giving "01 : 02 : 05". Hours are not wrapped, so
	        // 90000 s shows hour 25.
	        int     second  = remainTimeForFull % 60;
	        int     minute  = remainTimeForFull / 60;
	        int     hour    = minute / 60;
	
	        minute  %= 60;
			// The bracketed hex is an NGUI colour tag applied to the time text on the second line.
			uiGoodsCollectionTimes[typeValue].text			= string.Format("{0}\n[70e148]{1:d2} : {2:d2} : {3:d2}", StringTableManager.GetString(UIText.CommonLeftTime), hour, minute, second);
			uiGoodsCollectionTimes[typeValue].transform.parent.gameObject.SetActive(true);
			uiGoodsCollectionFullTimes[typeValue].gameObject.SetActive(false);
		}

		// Free collection becomes possible as soon as any amount has accrued. The paid flag needs
		// a paid collection left and a store that is not yet full.
		SetActiveCollection(type, currentFreeAmount > 0, currentPayCount > 0 && currentFreeAmount < maxFreeAmount);
	}
	
	/// <summary>
	/// Toggles only the free collect button for the given type.
	/// </summary>
	void SetActiveCollection(GoodsCollectionType type, bool isFreeActive, bool isPayActive)
	{
		int	typeValue	= (int)type;
		uiGoodsCollectionButtons[typeValue].gameObject.SetActive(isFreeActive);
	}
	
	public void SetDrawCutsLevel(GoodsDrawCutsType type, int level, int currentExp, int maxExp)
	{
		int	typeValue	= (int)type;
		uiGoodsDrawCutsLevels[typeValue].text	= string.Format("Lv.{0:d2}", level);
	}
	
	public void SetDrawCutsAmount(GoodsDrawCutsType type, int defaultAmount)
	{
		int	typeValue	= (int)type;
		uiGoodsDrawCutsDefaultAmounts[typeValue].text	= string.Format("{0} +{1}", StringTableManager.GetString(UIText.CommonManaStone), defaultAmount);

		// The draw price is read from the shop data for the DrawCuts content. It does not depend
		// on the type, so every draw slot shows the same price.
		int amountOfMoney = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.DrawCuts);
		uiGoodsDrawCutsPrices[typeValue].text			= amountOfMoney.ToString();
	}
	
	public void SetDrawCutsCount(GoodsDrawCutsType type, int currentFreeCount, int maxFreeCount, int currentPayCount, int maxPayCount)
	{
		int	typeValue	= (int)type;
		// This walks the whole count-object array whatever the type is. Objects at positions below
		// currentFreeCount are shown, and the rest are hidden.
		for (int i = 0; i < uiGoodsDrawCutsCountObjs.Length; i++) {
			uiGoodsDrawCutsCountObjs[i].gameObject.SetActive(i < currentFreeCount);
		}
		// When paid draws remain, their count fills the format string. Otherwise the label shows
		// the text for creation being finished for today.
		uiGoodsDrawCutsAdditionalCounts[typeValue].text	=  currentPayCount > 0 ? string.Format(StringTableManager.GetString(UIText.LaboratoryDrawCutsAdditionalCounts), currentPayCount) : StringTableManager.GetString(UIText.LaboratoryTodayCompleteCreate);
	}

	public void SetDrawCutsRemainTime(GoodsDrawCutsType type, int remainTimeForFull)
	{
		int	typeValue	= (int)type;

		// Both branches show the draw button and hide the pay and deactive buttons. They differ
		// only in whether the free countdown or the full marker is visible, so the draw button
		// stays clickable while a countdown runs.
		if (remainTimeForFull > 0) {
	        // Same h:m:s split as in SetCollectionAmount: 59 s gives "00 : 00 : 59", and 3600 s
	        // gives "01 : 00 : 00".
	        int     second  = remainTimeForFull % 60;
	        int     minute  = remainTimeForFull / 60;
	        int     hour    = minute / 60;
	
	        minute  %= 60;

			uiGoodsDrawCutsPayRemainTimes[typeValue].transform.parent.gameObject.SetActive(false);		
			uiGoodsDrawCutsFreeRemainTimes[typeValue].transform.parent.gameObject.SetActive(true);		
			uiGoodsDrawCutsFreeRemainTimes[typeValue].text	= string.Format("{0}\n[70e148]{1:d2} : {2:d2} : {3:d2}", StringTableManager.GetString(UIText.CommonLeftTime), hour, minute, second);

			uiGoodsDrawCutsButtons[typeValue].gameObject.SetActive(true);
			uiGoodsPayDrawCutsButtons[typeValue].gameObject.SetActive(false);
			uiGoodsDrawCutsFreeFullTimes[typeValue].transform.parent.gameObject.SetActive(false);
			uiGoodsDrawCutsDeactiveButtons[typeValue].gameObject.SetActive(false);
		}
		else {
			uiGoodsDrawCutsPayRemainTimes[typeValue].transform.parent.gameObject.SetActive(false);		
			uiGoodsDrawCutsFreeRemainTimes[typeValue].transform.parent.gameObject.SetActive(false);		
			uiGoodsDrawCutsFreeFullTimes[typeValue].transform.parent.gameObject.SetActive(true);
			uiGoodsDrawCutsButtons[typeValue].gameObject.SetActive(true);
			uiGoodsPayDrawCutsButtons[typeValue].gameObject.SetActive(false);
			uiGoodsDrawCutsDeactiveButtons [typeValue].gameObject.SetActive (false);
		}
	}
	
	public void SetReceiptLevel(GoodsReceiptType type, int level, int currentExp, int maxExp)
	{
	}
	
	public void SetReceiptAmount(GoodsReceiptType type, int currentAmount, int currentPayCount, bool doDirectAmount = false)
	{
		int	typeValue	= (int)type;

		if (doDirectAmount) {
			// The receipt slider is binary: 1 when any energy is waiting and 0 otherwise. Its
			// tween runs a fixed 0.5 s, unlike the collection bar, whose duration scales with
			// distance.
			HOTween.To(uiGoodsReceiptAmountSliders[typeValue], 0.5f, new TweenParms()
				.Prop("value", currentAmount > 0 ? 1 : 0)
				.Ease(EaseType.Linear)
			);
		}
		else {
			uiGoodsReceiptAmountSliders[typeValue].value	= currentAmount > 0 ? 1 : 0;
		}

		uiGoodsReceiptAmountLabels[typeValue].text = string.Format("{0} +{1}", StringTableManager.GetString(UIText.CommonEnergy), currentAmount);
		// Receiving for free needs a waiting amount above zero. The paid flag only decides whether
		// the deactive button appears.
		SetActiveReceipt(type, currentAmount > 0, currentPayCount > 0);
	}

	public void SetEnableReceiptHour(GoodsReceiptType type, int startHour)
	{
		int	typeValue	= (int)type;
		// The time-guide format string receives the start hour as its first argument.
		uiGoodsReceiptTimeGuideLabels[typeValue].text = string.Format(StringTableManager.GetString(UIText.LaboratoryReceiptTimeGuide), startHour);
	}
	
	/// <summary>
	/// While energy is waiting, the amount group and receive button are shown and the time guide is
	/// hidden. Otherwise the guide shows instead. The deactive button appears only when neither a
	/// free nor a paid receipt is possible.
	/// </summary>
	void SetActiveReceipt(GoodsReceiptType type, bool isFreeActive, bool isPayActive)
	{
		int	typeValue	= (int)type;
		uiGoodsReceiptAmountLabels[typeValue].transform.parent.gameObject.SetActive(isFreeActive);
		uiGoodsReceiptTimeGuideLabels[typeValue].gameObject.SetActive(!isFreeActive);
		uiGoodsReceiptButtons[typeValue].gameObject.SetActive(isFreeActive);
		uiGoodsReceiptDeactiveButtons [typeValue].gameObject.SetActive (!isFreeActive && !isPayActive);
	}
	
	/// <summary>
	/// Culture is ready only when there is no wait left and HasGeneEnough reports enough genes.
	/// That check always queries GeneCultureType.Gene, whatever type is passed in.
	/// </summary>
	public void SetGeneCultureData(GeneCultureType type, int leftTimeToCharge)
	{
		int	typeValue	= (int)type;
		bool	hasGeneEnough	= GeneCultureManager.instance.HasGeneEnough( GeneCultureType.Gene, false);

		// Ready state: the full marker and the "insert on" button are shown, and both hint objects
		// and the countdown are hidden.
		if ( leftTimeToCharge <= 0 && hasGeneEnough) {
			uiGeneCultureTimes[typeValue].transform.parent.gameObject.SetActive(false);
			uiGeneCultureFullTimes[typeValue].SetActive(true);
			uiGeneCultureRemainTimes[typeValue].SetActive(false);
			uiGeneCultureInsertOnButtons[typeValue].gameObject.SetActive(true);
			uiGeneCultureInsertOffButtons[typeValue].gameObject.SetActive(false);
			uiGeneCultureNeedInsertGene[typeValue].SetActive(false);
			uiGeneCultureNeedTimeToCharge[typeValue].SetActive(false);
		}
		else {
	        // Not ready: the countdown is formatted with the same h:m:s split as the other panels.
	        // When the wait is already over but genes are short, it reads "00 : 00 : 00".
	        int     second  = leftTimeToCharge % 60;
	        int     minute  = leftTimeToCharge / 60;
	        int     hour    = minute / 60;
	
	        minute  %= 60;
			uiGeneCultureTimes[typeValue].text			= string.Format("{0}\n[70e148]{1:d2} : {2:d2} : {3:d2}", StringTableManager.GetString(UIText.LaboratoryGeneCultureWaitingText), hour, minute, second);
			uiGeneCultureTimes[typeValue].transform.parent.gameObject.SetActive(true);
			uiGeneCultureFullTimes[typeValue].SetActive(false);
			uiGeneCultureRemainTimes[typeValue].SetActive(true);
			uiGeneCultureInsertOnButtons[typeValue].gameObject.SetActive(false);
			uiGeneCultureInsertOffButtons[typeValue].gameObject.SetActive(true);
			// Picks the hint that matches the blocker. A positive wait shows the time hint; a
			// finished wait with too few genes shows the insert-gene hint.
			if (leftTimeToCharge > 0) {
				uiGeneCultureNeedInsertGene[typeValue].SetActive(false);
				uiGeneCultureNeedTimeToCharge[typeValue].SetActive(true);
			}
			else {
				uiGeneCultureNeedInsertGene[typeValue].SetActive(true);
				uiGeneCultureNeedTimeToCharge[typeValue].SetActive(false);
			}
		}

		// The same remaining time is handed to the gene culture popup, which receives it whether
		// or not the popup is open.
		if ( uiGeneCulturePopup != null)
		{
			uiGeneCulturePopup.SetGeneCultureData (leftTimeToCharge);
		}

		if (uiGeneCultureAvailableEffects != null) {
			for (int i = 0; i < uiGeneCultureAvailableEffects.Length; i++) {
				if (uiGeneCultureAvailableEffects[i] != null) {
					// Uses the same readiness test as the first branch above, so the glow effects
					// and the "insert on" button switch together.
					if (hasGeneEnough && leftTimeToCharge <= 0) {
						uiGeneCultureAvailableEffects[i].SetActive(true);
					}
					else {
						uiGeneCultureAvailableEffects[i].SetActive(false);
					}
				}
			}
		}
	}
	
	
	// GUI event
	protected override void Awake()
	{
		// Runs the base window setup before this class fills labels.
		base.Awake();
		
		// Fixed name labels are filled from the string table once, at wake time.
		for (int i = 0; i < uiGoodsCollectionNames.Length; i++) {
			uiGoodsCollectionNames[i].text	= StringTableManager.GetString(UIText.LaboratorCollectionName);
		}
		for (int i = 0; i < uiGoodsDrawCutsNames.Length; i++) {
			uiGoodsDrawCutsNames[i].text	= StringTableManager.GetString(UIText.LaboratorDrawCutsName);
		}
		for (int i = 0; i < uiGoodsReceiptNames.Length; i++) {
			uiGoodsReceiptNames[i].text	= StringTableManager.GetString(UIText.LaboratorReceiptName);
		}
		// This loop also indexes the charge and insert label arrays with i, so both must be at
		// least as long as uiGeneCultureNames.
		for (int i = 0; i < uiGeneCultureNames.Length; i++) {
			uiGeneCultureNames[i].text	= StringTableManager.GetString(UIText.LaboratoryGeneCultureDeviceName);
			uiGeneCultureChargeLabel[i].text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCompleteImmediately);
			uiGeneCultureInsertLabel[i].text = StringTableManager.GetString(UIText.LaboratoryGeneCultureInsertText);
		}

		// The popups are plain objects with no engine lifecycle of their own, so their Awake is
		// called from here.
		uiGoodsCollectionPopup.Awake();
		uiGoodsDrawCutsPopup.Awake();
		uiGoodsReceiptPopup.Awake();
		uiGeneCulturePopup.Awake();
		uiGeneCultureDetailPopup.Awake();
		uiGeneCultureListPopup.Awake();
		uiGeneCultureSelectionPopup.Awake();

		uiAdditionalCreate.text = StringTableManager.GetString(UIText.LaboratoryAdditionalCreate);
		// The help button starts hidden. Its click handler is still registered in Start, so it
		// will respond if other code shows it.
		uiHelpButton.gameObject.SetActive (false);
	}
	
	protected override void Start()
	{
		base.Start();
		
		// Every button in an array gets the same handler. The handler finds which entry was
		// clicked by comparing the sender with each array element.
		for (int i = 0; i < uiGoodsCollectionButtons.Length; i++) {
			UIEventListener.Get(uiGoodsCollectionButtons[i].gameObject).onClick				+= OnCollectionButtonClick;
		}
		for (int i = 0; i < uiGoodsCollectionPopupButton.Length; i++) {
			UIEventListener.Get(uiGoodsCollectionPopupButton[i].gameObject).onClick		+= OnCollectionPopupOpenButtonClick;
		}
		for (int i = 0; i < uiGoodsDrawCutsButtons.Length; i++) {
			UIEventListener.Get(uiGoodsDrawCutsButtons[i].gameObject).onClick				+= OnDrawCutsButtonClick;
		}
		for (int i = 0; i < uiGoodsPayDrawCutsButtons.Length; i++) {
			UIEventListener.Get(uiGoodsPayDrawCutsButtons[i].gameObject).onClick			+= OnPayDrawCutsButtonClick;
		}
		for (int i = 0; i < uiGoodsDrawCutsPopupButton.Length; i++) {
			UIEventListener.Get(uiGoodsDrawCutsPopupButton[i].gameObject).onClick		+= OnDrawCutsPopupOpenButtonClick;
		}
		for (int i = 0; i < uiGoodsReceiptButtons.Length; i++) {
			UIEventListener.Get(uiGoodsReceiptButtons[i].gameObject).onClick				+= OnReceiptButtonClick;
		}
		for (int i = 0; i < uiGoodsReceiptPopupButton.Length; i++) {
			UIEventListener.Get(uiGoodsReceiptPopupButton[i].gameObject).onClick		+= OnReceiptPopupOpenButtonClick;
		}

		// The on and off insert buttons share one handler, so either one opens the gene culture
		// popup.
		for (int i = 0; i < uiGeneCultureInsertOnButtons.Length; i++) {
			UIEventListener.Get(uiGeneCultureInsertOnButtons[i].gameObject).onClick		+= OnGeneCultureInsertButtonClick;
		}
		for (int i = 0; i < uiGeneCultureInsertOffButtons.Length; i++) {
			UIEventListener.Get(uiGeneCultureInsertOffButtons[i].gameObject).onClick		+= OnGeneCultureInsertButtonClick;
		}
		for (int i = 0; i < uiGeneCulturePopupButton.Length; i++) {
			UIEventListener.Get(uiGeneCulturePopupButton[i].gameObject).onClick				+= OnGeneCulturePopupOpenButtonClick;
		}
		UIEventListener.Get(uiHelpButton.gameObject).onClick += OnHelpButtonClick;
		
		// The payment event is subscribed before the collection popup's Start runs, and it is
		// removed again in OnDestroy.
		uiGoodsCollectionPopup.OnPressedPaymentButtonEvent	+= this.OnCollectionPopupPaymentButtonPressed;
		uiGoodsCollectionPopup.Start();
		uiGoodsDrawCutsPopup.Start();
		uiGoodsReceiptPopup.Start();
		uiGeneCulturePopup.Start();
		uiGeneCultureDetailPopup.Start();
		uiGeneCultureListPopup.Start();
		uiGeneCultureSelectionPopup.Start();
	}
	
	/// <summary>
	/// Marks the window open and asks EventGenerator to create the laboratory top menu. It then
	/// fetches that window, casts it to LaboratoryTopInfoGUI and opens it in laboratory mode.
	/// Popups are enabled before base.OnEnable runs.
	/// </summary>
	protected override void OnEnable()
	{
		isOpen	= true;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaborartoryTopMenu);

		var laboratoryTopMenuGameObject = GUIManager.instance.GetWindow(WindowType.LaborartoryTopMenu) as LaboratoryTopInfoGUI;
		laboratoryTopMenuGameObject.OpenWindowInLaboratory(MenuType.Laboratory);

		uiGoodsCollectionPopup.OnEnable();
		uiGoodsDrawCutsPopup.OnEnable();
		uiGoodsReceiptPopup.OnEnable();
		uiGeneCulturePopup.OnEnable();
		uiGeneCultureDetailPopup.OnEnable();
		uiGeneCultureListPopup.OnEnable();
		uiGeneCultureSelectionPopup.OnEnable();
		
		base.OnEnable();
	}
	
	/// <summary>
	/// Marks the window closed and closes the top menu. GUIManager.instance is checked first so
	/// that disabling does not reach for a missing manager.
	/// </summary>
	protected override void OnDisable()
	{
		isOpen	= false;
		
		if (GUIManager.instance != null) {
			GUIManager.instance.CloseWindow(WindowType.LaborartoryTopMenu);
		}
		
		// Each popup is null-checked here, unlike in OnEnable, so teardown runs through even when
		// a helper is absent.
		if (uiGoodsCollectionPopup != null)
			uiGoodsCollectionPopup.OnDisable();
		if (uiGoodsDrawCutsPopup != null)
			uiGoodsDrawCutsPopup.OnDisable();
		if (uiGoodsReceiptPopup != null)
			uiGoodsReceiptPopup.OnDisable();
		if (uiGeneCulturePopup != null)
			uiGeneCulturePopup.OnDisable();
		if (uiGeneCultureDetailPopup != null)
			uiGeneCultureDetailPopup.OnDisable();
		if (uiGeneCultureListPopup != null)
			uiGeneCultureListPopup.OnDisable();
		if (uiGeneCultureSelectionPopup != null)
			uiGeneCultureSelectionPopup.OnDisable();
		
		base.OnDisable();
	}

	/// <summary>
	/// Detaches every click handler that Start attached, skipping null slots because referenced
	/// buttons may already be gone. It then destroys the spawned results and panel children, and
	/// finally tears down the popups.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		for (int i = 0; i < uiGoodsCollectionButtons.Length; i++) {
			if (uiGoodsCollectionButtons[i] != null) {
				UIEventListener.Get(uiGoodsCollectionButtons[i].gameObject).onClick			-= OnCollectionButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsCollectionPopupButton.Length; i++) {
			if (uiGoodsCollectionPopupButton[i] != null) {
				UIEventListener.Get(uiGoodsCollectionPopupButton[i].gameObject).onClick	-= OnCollectionPopupOpenButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsDrawCutsButtons.Length; i++) {
			if (uiGoodsDrawCutsButtons[i] != null) {
				UIEventListener.Get(uiGoodsDrawCutsButtons[i].gameObject).onClick			-= OnDrawCutsButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsPayDrawCutsButtons.Length; i++) {
			if (uiGoodsPayDrawCutsButtons[i] != null) {
				UIEventListener.Get(uiGoodsPayDrawCutsButtons[i].gameObject).onClick		-= OnPayDrawCutsButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsDrawCutsPopupButton.Length; i++) {
			if (uiGoodsDrawCutsPopupButton[i] != null) {
				UIEventListener.Get(uiGoodsDrawCutsPopupButton[i].gameObject).onClick	-= OnDrawCutsPopupOpenButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsReceiptButtons.Length; i++) {
			if (uiGoodsReceiptButtons[i] != null) {
				UIEventListener.Get(uiGoodsReceiptButtons[i].gameObject).onClick			-= OnReceiptButtonClick;
			}
		}
		for (int i = 0; i < uiGoodsReceiptPopupButton.Length; i++) {
			if (uiGoodsReceiptPopupButton[i] != null) {
				UIEventListener.Get(uiGoodsReceiptPopupButton[i].gameObject).onClick	-= OnReceiptPopupOpenButtonClick;
			}
		}

		for (int i = 0; i < uiGeneCultureInsertOnButtons.Length; i++) {
			if (uiGeneCultureInsertOnButtons[i] != null) {
				UIEventListener.Get(uiGeneCultureInsertOnButtons[i].gameObject).onClick		-= OnGeneCultureInsertButtonClick;
			}
		}
		for (int i = 0; i < uiGeneCultureInsertOffButtons.Length; i++) {
			if (uiGeneCultureInsertOffButtons[i] != null) {
				UIEventListener.Get(uiGeneCultureInsertOffButtons[i].gameObject).onClick		-= OnGeneCultureInsertButtonClick;
			}
		}
		for (int i = 0; i < uiGeneCulturePopupButton.Length; i++) {
			if (uiGeneCulturePopupButton[i] != null) {
				UIEventListener.Get(uiGeneCulturePopupButton[i].gameObject).onClick		-= OnGeneCulturePopupOpenButtonClick;
			}
		}

		if (uiHelpButton != null) {
			UIEventListener.Get(uiHelpButton.gameObject).onClick -= OnHelpButtonClick;
		}
		if (uiGoodsCollectionPopup != null) {
			uiGoodsCollectionPopup.OnPressedPaymentButtonEvent	-= this.OnCollectionPopupPaymentButtonPressed;
		}

		// ClearResource runs before the popups' OnDestroy, so result objects and effects under the
		// four roots are removed first.
		ClearResource();

		if (uiGoodsCollectionPopup != null)
			uiGoodsCollectionPopup.OnDestroy();
		if (uiGoodsDrawCutsPopup != null)
			uiGoodsDrawCutsPopup.OnDestroy();
		if (uiGoodsReceiptPopup != null)
			uiGoodsReceiptPopup.OnDestroy();
		if (uiGeneCulturePopup != null)
			uiGeneCulturePopup.OnDestroy();
		if (uiGeneCultureDetailPopup != null)
			uiGeneCultureDetailPopup.OnDestroy();
		if (uiGeneCultureListPopup != null)
			uiGeneCultureListPopup.OnDestroy();
		if (uiGeneCultureSelectionPopup != null)
			uiGeneCultureSelectionPopup.OnDestroy();
	}
	
	/// <summary>
	/// Result objects currently playing, each added by DoDirect. FinishDirecting removes one when
	/// its animation ends, and ClearResource destroys whatever remains.
	/// </summary>
	List<GameObject>		drawCutsResultGOs		= new List<GameObject>();
	/// <summary>
	/// First destroys the tracked result objects, then every child of each panel root, which
	/// includes any effects spawned there. The children are gathered into tempList before any is
	/// destroyed, so each root's child walk runs over an unchanged hierarchy.
	/// </summary>
	void ClearResource()
	{
		for (int i = 0; i < drawCutsResultGOs.Count; i++) {
			if (drawCutsResultGOs[i] != null) {
				UtilFunc.Destroy(drawCutsResultGOs[i]);
			}
		}
		drawCutsResultGOs.Clear();
		
		LinkedList<GameObject>	tempList	= new LinkedList<GameObject>();
		if (uiRootOfCollection != null) {
			for (int i = 0; i < uiRootOfCollection.transform.childCount; i++) {
				tempList.AddLast(uiRootOfCollection.transform.GetChild(i).gameObject);
			}
		}
		if (uiRootOfDrawCuts != null) {
			for (int i = 0; i < uiRootOfDrawCuts.transform.childCount; i++) {
				tempList.AddLast(uiRootOfDrawCuts.transform.GetChild(i).gameObject);
			}
		}
		if (uiRootOfReceipt != null) {
			for (int i = 0; i < uiRootOfReceipt.transform.childCount; i++) {
				tempList.AddLast(uiRootOfReceipt.transform.GetChild(i).gameObject);
			}
		}
		if (uiRootOfGeneCulture != null) {
			for (int i = 0; i < uiRootOfGeneCulture.transform.childCount; i++) {
				tempList.AddLast(uiRootOfGeneCulture.transform.GetChild(i).gameObject);
			}
		}
		foreach (GameObject temp in tempList) {
			if (temp != null) {
				UtilFunc.Destroy(temp);
			}
		}
	}

	/// <summary>
	/// Sends the laboratory tutorial request and refreshes all panels. It closes all seven popups
	/// so the window always opens with none showing, then opens the base window. The open-complete
	/// event fires whatever base.OpenWindow returns.
	/// </summary>
	public override bool OpenWindow()
	{
		TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.Laboratory, -1);
		RefreshWindow();

		uiGoodsCollectionPopup.CloseWindow();
		uiGoodsDrawCutsPopup.CloseWindow();
		uiGoodsReceiptPopup.CloseWindow();
		uiGeneCulturePopup.CloseWindow();
		uiGeneCultureDetailPopup.CloseWindow();
		uiGeneCultureListPopup.CloseWindow();
		uiGeneCultureSelectionPopup.CloseWindow();

		bool	isSuccess;
		isSuccess = base.OpenWindow();

		EventGenerator.instance.UpdateLaboratoryOpenComplete();

		return isSuccess;
	}
	
	/// <summary>
	/// Each block runs only when its manager singleton exists. The loops cover only type 0, so only
	/// index 0 of every per-type array is written here.
	/// </summary>
	public void RefreshWindow()
	{
		if (GoodsCollectionManager.instance != null) {
			for (int i = 0; i < 1; i++) {
				GoodsCollectionType	type	= (GoodsCollectionType)i;
				
				// Reads level and exp data and the current amount, then the time left until full
				// and the immediate-collection counts, and passes them to the collection setters.
				SetCollectionLevel(type, GoodsCollectionManager.instance.GetLevel(type), GoodsCollectionManager.instance.GetCurrentExp(type), GoodsCollectionManager.instance.GetMaxExp(type));
				SetCollectionAmount(type, GoodsCollectionManager.instance.GetCurrentAmount(type), GoodsCollectionManager.instance.GetMaxAmount(type),
					GoodsCollectionManager.instance.GetRemainTimeForFull(type), GoodsCollectionManager.instance.GetCurrentImmediateCollectionCount(type), GoodsCollectionManager.instance.GetMaxImmediateCollectionCount(type));
			}
		}
		if (GoodsDrawCutsManager.instance != null) {
			for (int i = 0; i < 1; i++) {
				GoodsDrawCutsType	type	= (GoodsDrawCutsType)i;
				
				SetDrawCutsLevel(type, GoodsDrawCutsManager.instance.GetLevel(type), GoodsDrawCutsManager.instance.GetCurrentExp(type), GoodsDrawCutsManager.instance.GetMaxExp(type));
				// Count comes before the remaining time because SetDrawCutsRemainTime decides
				// which draw buttons end up visible.
				SetDrawCutsCount(type, GoodsDrawCutsManager.instance.GetCurrentFreeCount(type), GoodsDrawCutsManager.instance.GetMaxFreeCount(type), GoodsDrawCutsManager.instance.GetCurrentPayCount(type), GoodsDrawCutsManager.instance.GetMaxPayCount(type));
				SetDrawCutsAmount(type, GoodsDrawCutsManager.instance.GetDefaultAmount(type));
				SetDrawCutsRemainTime(type, GoodsDrawCutsManager.instance.GetRemainTimeForFull(type));
			}
		}
		if (GoodsReceiptManager.instance != null) {
			for (int i = 0; i < 1; i++) {
				GoodsReceiptType	type	= (GoodsReceiptType)i;
				
				SetReceiptLevel(type, GoodsReceiptManager.instance.GetLevel(type), GoodsReceiptManager.instance.GetCurrentExp(type), GoodsReceiptManager.instance.GetMaxExp(type));
				SetReceiptAmount(type, GoodsReceiptManager.instance.GetCurrentAmount(type), GoodsReceiptManager.instance.GetCurrentPayCount(type));
				SetEnableReceiptHour(type, GoodsReceiptManager.instance.GetEnableReceiptStartHour(type));
			}
		}
		if (GeneCultureManager.instance != null) {
			for (int i = 0; i < 1; i++) {
				GeneCultureType	type	= (GeneCultureType)i; 
				
				SetGeneCultureData(type, GeneCultureManager.instance.GetRemainTimeToCharge(type));
				// The gene culture charge price comes from the shop data and is written to the
				// label at the same index as the type.
				int amountOfMoney = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.GeneCulture);
				uiGeneCultureChargePriceLabel [i].text = amountOfMoney.ToString();
			}
		}
	}
	
	/// <summary>
	/// Closes the three goods popups, then destroys all spawned results and panel children, so no
	/// effects are left behind when the base window closes.
	/// </summary>
	public override bool CloseWindow()
	{
		uiGoodsCollectionPopup.CloseWindow();
		uiGoodsDrawCutsPopup.CloseWindow();
		uiGoodsReceiptPopup.CloseWindow();
		ClearResource();
		
		return base.CloseWindow();
	}
	
	/// <summary>
	/// Closes this window and opens the main lobby in its place.
	/// </summary>
	void OnBackButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// The index of the clicked button is the collection type. DoCollect receives false here, while
	/// the popup payment path passes true. The loop stops at the first match.
	/// </summary>
	void OnCollectionButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsCollectionButtons.Length; i++) {
			if (uiGoodsCollectionButtons[i].gameObject == go) {
				GoodsCollectionManager.instance.DoCollect((GoodsCollectionType)i, false);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}
	
	void OnCollectionPopupOpenButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsCollectionPopupButton.Length; i++) {
			if (uiGoodsCollectionPopupButton[i].gameObject == go) {
				uiGoodsCollectionPopup.OpenWindow((GoodsCollectionType)i);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}
	/// <summary>
	/// Raised by the collection popup's payment button. It collects the given type with the flag
	/// set to true.
	/// </summary>
	void OnCollectionPopupPaymentButtonPressed(GoodsCollectionType type)
	{
		GoodsCollectionManager.instance.DoCollect(type, true);
	}

	/// <summary>
	/// The draw button stays visible in every state, so the flag is chosen at click time. It is
	/// true when no free draws remain, which is the same value the collection payment path passes
	/// to DoCollect, and false otherwise.
	/// </summary>
	void OnDrawCutsButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsDrawCutsButtons.Length; i++) {
			if (uiGoodsDrawCutsButtons[i].gameObject == go) {
				if (GoodsDrawCutsManager.instance.GetCurrentFreeCount((GoodsDrawCutsType)i) == 0) {
					GoodsDrawCutsManager.instance.DoDrawCuts((GoodsDrawCutsType)i, true);
				}
				else {
					GoodsDrawCutsManager.instance.DoDrawCuts((GoodsDrawCutsType)i, false);
				}
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}

	void OnPayDrawCutsButtonClick(GameObject go)
	{
	}
	
	/// <summary>
	/// Opens the draw popup for the type whose info button was clicked.
	/// </summary>
	void OnDrawCutsPopupOpenButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsDrawCutsPopupButton.Length; i++) {
			if (uiGoodsDrawCutsPopupButton[i].gameObject == go) {
				uiGoodsDrawCutsPopup.OpenWindow((GoodsDrawCutsType)i);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}
	
	/// <summary>
	/// Receives energy for the clicked type with the flag set to false. The receive button is
	/// visible only when an amount is waiting, as set by SetActiveReceipt.
	/// </summary>
	void OnReceiptButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsReceiptButtons.Length; i++) {
			if (uiGoodsReceiptButtons[i].gameObject == go) {
				GoodsReceiptManager.instance.DoReceive((GoodsReceiptType)i, false);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}

	/// <summary>
	/// Opens the receipt popup for the type whose info button was clicked.
	/// </summary>
	void OnReceiptPopupOpenButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGoodsReceiptPopupButton.Length; i++) {
			if (uiGoodsReceiptPopupButton[i].gameObject == go) {
				uiGoodsReceiptPopup.OpenWindow((GoodsReceiptType)i);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}

	/// <summary>
	/// Entry points for the gene culture popups to open one another through this window, passing
	/// the culture type, item id and machine number along.
	/// </summary>
	internal void OpenGeneCultureDetailPopup (GeneCultureType type, int itemId, int machineNumber) {
		uiGeneCultureDetailPopup.OpenWindow (type, itemId, machineNumber);
	}

	internal void OpenGeneCultureSelectionPopup (GeneCultureType type, int itemId, int machineNumber) {
		uiGeneCultureSelectionPopup.OpenWindow (type, itemId, machineNumber);
	}

	/// <summary>
	/// The selection popup is closed before the chosen creature id is handed to the gene culture
	/// popup for processing.
	/// </summary>
	internal void ProcessGeneCultureWithCreature (int creatureId) {
		uiGeneCultureSelectionPopup.CloseWindow ();
		uiGeneCulturePopup.ProcessGeneCulture (creatureId);
	}

	/// <summary>
	/// Matches the sender against both the on and off arrays at the same index, so
	/// uiGeneCultureInsertOffButtons must be at least as long as the on array.
	/// </summary>
	void OnGeneCultureInsertButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGeneCultureInsertOnButtons.Length; i++) {
			if (uiGeneCultureInsertOnButtons[i].gameObject == go || uiGeneCultureInsertOffButtons[i].gameObject == go) {
				uiGeneCulturePopup.OpenWindow((GeneCultureType)i);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}

	/// <summary>
	/// Public way to open the gene culture popup for a type. The cast is to the type the value
	/// already has.
	/// </summary>
	public void OpenGeneCulturePopup (GeneCultureType type)
	{
		uiGeneCulturePopup.OpenWindow ((GeneCultureType)type);
	}

	/// <summary>
	/// The per-machine info button opens the list popup, not the culture popup.
	/// </summary>
	void OnGeneCulturePopupOpenButtonClick(GameObject go)
	{
		for (int i = 0; i < uiGeneCulturePopupButton.Length; i++) {
			if (uiGeneCulturePopupButton[i].gameObject == go) {
				uiGeneCultureListPopup.OpenWindow((GeneCultureType)i);
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				break;
			}
		}
	}

	void OnHelpButtonClick(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		TipURLManager.instance.OpenWebByTipURL (TipURLType.Laboratory);
	}

	/// <summary>
	/// Collection and receipt pass a ratio of 1, and DoDirect treats only values above 1 as a
	/// jackpot, so these two always get the normal effect and sound.
	/// </summary>
	public void DirectCollection(GoodsCollectionType collectionType, int collectionAmount, bool isLevelUp)
	{
		DoDirect(GoodsContentsType.Collection, collectionAmount, 1f, isLevelUp, uiRootOfCollection);
	}

	/// <summary>
	/// The draw ratio comes from the caller. For example, 1.5 selects the jackpot effect and sound,
	/// while 1.0 stays normal.
	/// </summary>
	public void DirectDrawCuts(GoodsDrawCutsType drawCutsType, int drawCutsAmount, float jackpotRatio, bool isLevelUp)
	{
		DoDirect(GoodsContentsType.DrawCuts, drawCutsAmount, jackpotRatio, isLevelUp, uiRootOfDrawCuts);
	}

	public void DirectReceipt(GoodsReceiptType receiptType, int receiptAmount, bool isLevelUp)
	{
		DoDirect(GoodsContentsType.Receipt, receiptAmount, 1f, isLevelUp, uiRootOfReceipt);
	}
	
	/// <summary>
	/// Insert passes 0 and any other culture passes 100. Only values above 1 count as a jackpot, so
	/// a non-insert culture plays the jackpot sound and effect. Level-up is always off here.
	/// </summary>
	public void DirectGeneCulture(GeneCultureType cultureType, bool isInsert)
	{
		DoDirect(GoodsContentsType.GeneCulture, 0, (isInsert == true ? 0f : 100f ), false, uiRootOfGeneCulture);
	}

	/// <summary>
	/// Waits 4.5 s before sending the culture request to the network layer. Because it runs as a
	/// coroutine on this component, it stops if the window's game object is deactivated first.
	/// </summary>
	IEnumerator WaitAnimationAndSendGeneCulture(int machineNumber, int increaseCount, int creatureId)
	{
		yield return new WaitForSeconds (4.5f);

		NetworkManager.instance.SendGeneCulture (machineNumber, increaseCount, creatureId);
	}

	/// <summary>
	/// Starts the delayed send and returns at once. The request goes out about 4.5 s later.
	/// </summary>
	public void SendGeneCulture (int machineNumber, int increaseCount, int creatureId)
	{ 
		StartCoroutine (WaitAnimationAndSendGeneCulture (machineNumber, increaseCount, creatureId));
	}

	/// <summary>
	/// With genes and a non-zero count, it queues the creature if there is one, then the genes, and
	/// plays the popup. With a creature alone, it queues only the hero. In every case
	/// FinishGeneCulture runs after 0.5 s, even when nothing was queued.
	/// </summary>
	IEnumerator StartGeneCultureReward(CreatureInfo creatureInfo, GeneData geneData, int count)
	{
		if (geneData != null && count != 0) {
			AddRewardHeroByGeneCulture (creatureInfo);
			RewardPopupManager.instance.AddRewardGene (geneData, count, (creatureInfo != null ? true : false));
			RewardPopupManager.instance.PlayReward ();
		}
		else if (creatureInfo != null) {
			AddRewardHeroByGeneCulture (creatureInfo);
			RewardPopupManager.instance.PlayReward ();
		}

		yield return new WaitForSeconds (0.5f);

		FinishGeneCulture ();
	}



	/// <summary>
	/// When a creature is given, it wraps it as an inventory creature with LordType.NONE, adds it
	/// to the inventory, queues it as a DNA recruit in the reward popup and records it in the game
	/// statistics.
	/// </summary>
	void AddRewardHeroByGeneCulture (CreatureInfo creatureInfo)
	{
		if (creatureInfo != null) {
			InventoryCreatureData creature	= new InventoryCreatureData(creatureInfo, LordType.NONE);
			
			if (creature != null) {
				InventoryCreatureManager.instance.AddItem(creature);
				RewardPopupManager.instance.AddRewardHero(creature, RecruitType.DNA);
				GameStatistics.instance.OptainCreature ("연구소", creature);
			}
		}
	}

	/// <summary>
	/// Starts the reward sequence as a coroutine, so FinishGeneCulture runs 0.5 s after this call
	/// returns.
	/// </summary>
	public void ProcessGeneReward (CreatureInfo creatureInfo, GeneData geneData, int count)
	{
		StartCoroutine (StartGeneCultureReward(creatureInfo, geneData, count));
	}

	/// <summary>
	/// Clears the manager's culturing flag and tells the gene culture popup that the run has ended.
	/// </summary>
	public void FinishGeneCulture ()
	{
		GeneCultureManager.instance.isGeneCulturing	= false;

		uiGeneCulturePopup.NotifyFinishGeneCulture ();
	}

	/// <summary>
	/// The amount parameter carries the amount for every content type, not only draws. It clones
	/// the result template under rootGo, resets its local position and scale, starts its animation
	/// and tracks it for later removal. It then plays the effect and sound and, on a level-up,
	/// schedules the level-up effect.
	/// </summary>
	public void DoDirect(GoodsContentsType contentsType, int drawCutsAmount, float jackpotRatio, bool isLevelUp, GameObject rootGo)
	{
		GameObject	go		= Instantiate(templateDrawCutsResultGO) as GameObject;
		Transform	trans	= go.transform;
		
		go.SetActive(true);
		trans.parent		= rootGo.transform;
        trans.localPosition = Vector3.zero;
        trans.localScale    = Vector3.one;
		go.GetComponent<LaboratoryResultDirection>().DirectDrawCuts(contentsType, drawCutsAmount, jackpotRatio);
		drawCutsResultGOs.Add(go);
		
		EffectId	effectId	= EffectId.None;
		switch (contentsType) {
		case GoodsContentsType.Collection:	effectId = EffectId.LaboratoryCollectionNormal;								break;
		// A jackpot needs a ratio strictly above 1. Draws reuse the collection effect ids for both
		// their normal and jackpot cases.
		case GoodsContentsType.DrawCuts:	effectId = jackpotRatio > 1f ? EffectId.LaboratoryCollectionJackpot : EffectId.LaboratoryCollectionNormal;	break;
		case GoodsContentsType.Receipt:		effectId = EffectId.LaboratoryReceiptNormal;								break;
		case GoodsContentsType.GeneCulture:	effectId = jackpotRatio > 1f ? EffectId.LaboratoryGeneCultureJackpot : EffectId.LaboratoryGeneCultureNormal;				break;
		}
		// The effect root is picked from the content type, not from rootGo, and any unlisted type
		// falls through to the gene culture root. The Direct* callers pass the matching root, so
		// both end up on the same panel.
		GameObject	rootEffectGO	= contentsType == GoodsContentsType.Collection ? uiRootOfCollection :
									  contentsType == GoodsContentsType.DrawCuts ? uiRootOfDrawCuts :
									  contentsType == GoodsContentsType.Receipt ? uiRootOfReceipt : uiRootOfGeneCulture;
		GameObject	effectGO	= EffectManager.PlayUIEffect(effectId, rootEffectGO, true, true);

		// Only the draw effect is raised 80 units above its root.
		if (contentsType == GoodsContentsType.DrawCuts && effectGO != null) {
			effectGO.transform.localPosition	+= new Vector3(0, 80f, 0);
		}
		
		UISoundType	soundType	= UISoundType.LaboratoryGetEnergy;
		switch (contentsType) {
		case GoodsContentsType.Collection:	soundType = UISoundType.LaboratoryGetGold;														break;
		case GoodsContentsType.DrawCuts:	soundType = jackpotRatio > 1f ? UISoundType.LaboratoryGetManaStoneJackpot : UISoundType.LaboratoryGetManaStone;	break;
		case GoodsContentsType.Receipt:		soundType = UISoundType.LaboratoryGetEnergy;													break;
		case GoodsContentsType.GeneCulture:	soundType = jackpotRatio > 1f ? UISoundType.LaboratoryGetManaStoneJackpot : UISoundType.LaboratoryGetManaStone;	break;
		}
        SoundManager.PlaySFX(soundType, effectGO);

		// Without an effect object, the level-up plays at once. Otherwise it waits half the
		// particle start lifetime, so a 2 s lifetime gives a 1 s delay. When there is no
		// ParticleSystem, the delay is 0.5 s.
		if (isLevelUp) {
			if (effectGO == null) {
				DoDirectLevelup(contentsType);
			}
			else {
				ParticleSystem	ps			= effectGO.GetComponent<ParticleSystem>();
				float			delaySecs	= (ps) ? ps.startLifetime * 0.5f : 0.5f;
				UtilFunc.DelayedCall(delaySecs, CompleteTweenDirectLevelup, contentsType);
			}
		}
	}
	
	/// <summary>
	/// DelayedCall is handed contentsType in DoDirect. This unpacks it from the first element of
	/// the tween event's parms, as a boxed int cast back to the enum.
	/// </summary>
	void CompleteTweenDirectLevelup(TweenEvent tweenEvent)
	{
		GoodsContentsType	contentsType	= (GoodsContentsType)(int)((object[])tweenEvent.parms)[0];
		
		DoDirectLevelup(contentsType);
	}

	/// <summary>
	/// Any type other than Collection or DrawCuts uses the receipt root. DirectGeneCulture never
	/// asks for a level-up, so that path is reached only from the three goods panels.
	/// </summary>
	void DoDirectLevelup(GoodsContentsType contentsType)
	{
		GameObject	rootEffectGO	= contentsType == GoodsContentsType.Collection ? uiRootOfCollection :
									  contentsType == GoodsContentsType.DrawCuts ? uiRootOfDrawCuts :
									  uiRootOfReceipt;
		GameObject	effectGO		= EffectManager.PlayUIEffect(EffectId.LaboratoryGoodsLevelup, rootEffectGO, true, true);
		if (effectGO == null) {
			return;
		}

		Transform	trans	= effectGO.transform;
		// The level-up effect is placed 170 units down and 350 units along negative z from the
		// panel root, then turned 180 degrees about Y.
		trans.localPosition	= new Vector3(0, -170f, -350f);

		trans.localRotation	= Quaternion.Euler(0, 180.0f, 0);
	}

	/// <summary>
	/// Removes and destroys only the first tracked match. A result that is no longer tracked, for
	/// example one already destroyed by ClearResource, is left alone.
	/// </summary>
	public void FinishDirecting(GameObject go)
	{
		for (int i = 0; i < drawCutsResultGOs.Count; i++) {
			if (drawCutsResultGOs[i] == go) {
				drawCutsResultGOs.RemoveAt(i);
				UtilFunc.Destroy(go);
				return;
			}
		}
	}

	public LaboratoryGeneCulturePopupGUI GetGeneCulturePopup()
	{
		return uiGeneCulturePopup;
	}

    /// <summary>
    /// For the gene-charge tutorial step, it targets the first "insert on" button and falls back to
    /// the "insert off" button when the on button is inactive. The tutorial button is registered
    /// only if the chosen target is active, and the fade hole is then raised 350 units.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType )
    {
        GameObject targetBtn = null;

        switch(uiType)
        {
            case TutorialUIBtnPhase.LaboratoryGeneChargedButton :
                targetBtn = uiGeneCultureInsertOnButtons[0].gameObject;
                if (targetBtn == null || targetBtn.activeSelf == false)
                    targetBtn = uiGeneCultureInsertOffButtons[0].gameObject;
                break;
        }

        
        if (targetBtn != null && targetBtn.activeSelf == true)
        {
            eventBtn.SetEventGameObject(targetBtn, targetBtn.transform.parent, -1, true, true);
            if (uiType == TutorialUIBtnPhase.LaboratoryGeneChargedButton)
                GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj.transform.localPosition += new Vector3(0f, 350f, 0f);
        }
    }
}

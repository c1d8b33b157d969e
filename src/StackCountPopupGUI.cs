/*
 * Shows a purchase-count popup where the player steps a count between a minimum and a maximum,
 * sees the item's icon and the total cost, and then confirms or cancels. SetStackCountData must
 * run first. It stores the limits, the unit and the per-step price, builds the icon once and calls
 * UpdateCount. Every later change also goes through UpdateCount, which refreshes the icon amount,
 * the cost label and the on/off state of both buttons. A tap steps once through TryPlus or
 * TryMinus; holding a button starts a coroutine that repeats the step faster the longer it is
 * held. OK hands the chosen count to the registered handler and closes the window; cancel, a
 * background tap or the back action only close it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StackCountPopupGUI : WindowGUI
{
    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel explainLabel;

    [SerializeField] private Transform portraitIconParent;
    [SerializeField] private UISprite costImage;
    [SerializeField] private UILabel countLabel;
    [SerializeField] private SpriteOnOff plusButton;
    [SerializeField] private SpriteOnOff minusButton;

    [SerializeField] private UIButton okButton;
    [SerializeField] private UIButton cancelButton;

    private RewardIcon portraitIcon;

    [SerializeField] private UISprite uiBackground; // 바탕(외부 터치시 창닫기 이벤트용)

    /// <summary>
    /// Number of steps chosen. The icon shows this times purchaseCountUnit, and the cost label
    /// shows this times costPerOne.
    /// </summary>
    private int currentCount = 0;

    private int minCount = 0;
    private int maxCount = 0;
    /// <summary>
    /// Amount of the resource per step. It is used only to scale the amount that the icon displays.
    /// </summary>
    private int purchaseCountUnit = 0;

    /// <summary>
    /// Price of one step in the cost currency. It stays 0 on the item path, so the label then reads
    /// 0 and the balance checks compare against 0.
    /// </summary>
    private int costPerOne = 0;

    private ServerResourceType purchaseResourceType;
    private RewardType costType;

    /// <summary>
    /// Shared by the plus and minus press handlers, so a second press that arrives while either
    /// button is held is ignored until release.
    /// </summary>
    private bool isPressButton = false;

    /// <summary>
    /// Start of the current hold, or DateTime.MinValue when no hold is running. The repeat
    /// coroutines measure hold length from it.
    /// </summary>
    private DateTime pressedTime = DateTime.MinValue;
    /// <summary>
    /// Divisor for the repeat interval, set to 1, 2 or 3 according to how long the button has been
    /// held.
    /// </summary>
    private int accelPhase = 0;

    /// <summary>
    /// Delay before a held button starts repeating, followed by the base interval between repeats,
    /// both in seconds.
    /// </summary>
    private const float firstButtonPressTime = 1f;
    private const float continuosButtonPressTime = 0.1f;

    /// <summary>
    /// Receives the chosen number of steps, not multiplied by purchaseCountUnit, when OK is
    /// pressed.
    /// </summary>
    public delegate void DelegateResultCountHanlder(int resultCount);
    public event DelegateResultCountHanlder OnResultCountHandler = null;

    protected override void Awake()
    {
        if (okButton != null)
            okButton.titleText = StringTableManager.GetString(UIText.OK);
        if (cancelButton != null)
            cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
    }

    /// <summary>
    /// Registers the cancel action with InputController and wires every button. OnDisable removes
    /// each of these subscriptions one for one, so the two methods must be changed together.
    /// </summary>
    protected override void OnEnable()
    {

        // 푸시 이벤트 등록
        InputController.instance.PushPopup(OnClickCancelButton);
        if (uiBackground != null)
            UIEventListener.Get(uiBackground.gameObject).onClick += OnClickCancelButton;

        UIEventListener.Get(plusButton.gameObject).onClick += OnClickPlusButton;
        UIEventListener.Get(plusButton.gameObject).onPress += OnPressPlusButton;
        
        UIEventListener.Get(minusButton.gameObject).onClick += OnClickMinusButton;
        UIEventListener.Get(minusButton.gameObject).onPress += OnPressMinusButton;

        if (okButton != null)
            UIEventListener.Get(okButton.gameObject).onClick += OnClickOKButton;

        if (cancelButton != null)
            UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancelButton;

    }

    protected override void OnDisable()
    {
        isPressButton = false;

        // Because the handler is cleared here, each opening needs a fresh SetStackCountData call
        // to get a result callback.
        OnResultCountHandler = null;

        if (InputController.instance != null)
        {
            // 등록한 Push Backbutton Action Remove
            InputController.instance.RemoveAtPopupAction(OnClickCancelButton);
        }

        if (uiBackground != null)
            UIEventListener.Get(uiBackground.gameObject).onClick -= OnClickCancelButton;

        // Ends any running hold-repeat coroutine so that a hidden popup does not keep changing the
        // count.
        StopAllCoroutines();

        UIEventListener.Get(plusButton.gameObject).onClick -= OnClickPlusButton;
        UIEventListener.Get(plusButton.gameObject).onPress -= OnPressPlusButton;

        UIEventListener.Get(minusButton.gameObject).onClick -= OnClickMinusButton;
        UIEventListener.Get(minusButton.gameObject).onPress -= OnPressMinusButton;

        if (okButton != null)
            UIEventListener.Get(okButton.gameObject).onClick -= OnClickOKButton;

        if (cancelButton != null)
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancelButton;

    }

    /// <summary>
    /// This window instantiates the icon itself, so it destroys the icon along with itself.
    /// </summary>
    private void OnDestroy()
    {

        if (portraitIcon != null)
        {
            UtilFunc.Destroy(portraitIcon.gameObject);
        }
    }

    /// <summary>
    /// dataID is read as a ShopContentsData id when isContentsShop is set, as the resource id
    /// itself when isItem is set, and as a ShopData id otherwise. isContentsShop takes precedence
    /// if both flags are true. level is used only for the monster icon.
    /// </summary>
    public void SetStackCountData(
        int minPurchaseCount,
        int maxPurchaseCount,
        int purchaseCountUnit,
        bool isContentsShop,
        ServerResourceType purchaseResourceType,
        RewardType costType,
        string costImageName,
        int dataID,
        string titleMessage,
        string explainMessage,
        DelegateResultCountHanlder onResultHandler,
        int level = 1,
        bool isItem = false
        )
    {
        // The count starts at the minimum, so the minus button begins in the off state.
        currentCount = minPurchaseCount;
        minCount = minPurchaseCount;
        maxCount = maxPurchaseCount;
        
        this.purchaseCountUnit = purchaseCountUnit;
        this.purchaseResourceType = purchaseResourceType;
        this.costType = costType;

        costPerOne = 0;

        titleLabel.text = titleMessage;
        explainLabel.text = explainMessage;

        // UpdateCount at the end of this method overwrites this value with the real total.
        countLabel.text = "0";
        costImage.atlas = AtlasManager.GetAtlasRewardType(costType);

        // Event-coin sprite names go through SpriteManager's atlas table lookup; every other cost
        // type uses the given name directly.
        if (costType == RewardType.CoinEvent)
        {
            costImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(costImageName);
        }
        else
        {
            costImage.spriteName = costImageName;
        }

        
        int priceCountPerAll = 0;
        int resourceID = -1;

        // Shows the cost icon's parent again, because an earlier call with isItem set may have
        // hidden it.
        if (costImage != null && costImage.transform.parent != null)
        {
            costImage.transform.parent.gameObject.SetActive(true);
        }

        if (isContentsShop)
        {
            ShopContentsData shopContentsData = ShopContentsDataManager.GetData(dataID);

            // purchaseNum is used as the price of one step.
            priceCountPerAll = shopContentsData.purchaseNum;
            resourceID = shopContentsData.resourceId;

        }
        else if (isItem)
        {
            resourceID = dataID;

            // Item stacks carry no price here: costPerOne stays 0 and the cost icon is hidden.
            if (costImage != null && costImage.transform.parent != null)
            {
                costImage.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            ShopData shopData = ShopDataManager.GetData(dataID);

            // Takes the first of the game cash, coin and friend prices that Global.IsValidValue
            // accepts. If none passes, the price stays 0.
            if (Global.IsValidValue(shopData.gamecashPrice))
            {
                priceCountPerAll = shopData.gamecashPrice;
            }
            else if (Global.IsValidValue(shopData.coinPrice))
            {
                priceCountPerAll = shopData.coinPrice;
            }
            else if (Global.IsValidValue(shopData.friendPrice))
            {
                priceCountPerAll = shopData.friendPrice;
            }

            resourceID = shopData.itemId;
        }

        costPerOne = priceCountPerAll;

        // The icon is created once from the shared WidgetGUIPrefabs window and placed under
        // portraitIconParent. Later calls reuse it and only change what it shows.
        if (portraitIcon == null)
        {
            WidgetGUIPrefabs popupGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            RewardIcon rewardIconPrefab = popupGUI.rewardIconPrefab;
            portraitIcon = Instantiate(rewardIconPrefab) as RewardIcon;

            UtilFunc.SetTransform(portraitIcon.gameObject, portraitIconParent, rewardIconPrefab.transform);
            portraitIcon.gameObject.SetActive(true);
        }

        switch (purchaseResourceType)
        {
            case ServerResourceType.Monster:

                GeneData monsterData = GeneDataManager.instance.GetGeneData(resourceID);

                portraitIcon.ShowIconAsMonster(resourceID, true, -1, level);

                // Monster purchases are capped at 20 steps whatever maxPurchaseCount is. For
                // example, min 1 and max 50 give a range of 1 to 20.
                if (maxCount > 20)
                {
                    maxCount = 20;
                }

                break;

            case ServerResourceType.Gene:

                GeneData geneData = GeneDataManager.instance.GetGeneData(resourceID);
                // The icon is seeded with currentCount, which UpdateCount then replaces with the
                // count times the unit.
                portraitIcon.ShowIconAsGene(geneData, currentCount, true);

                break;

            case ServerResourceType.Item:

                Item item = ItemManager.GetItem(resourceID);
                portraitIcon.ShowIconAsItem(item, currentCount, true, false, false, false, false);

                break;
        }

        // Assigned after all data is loaded, replacing any handler from an earlier call.
        OnResultCountHandler = onResultHandler;

        UpdateCount();
    }

    /// <summary>
    /// Refreshes everything that depends on currentCount. For example, with unit 10, costPerOne 50
    /// and currentCount 3, the icon shows 30 and the label shows 150. The uiRewardIcon cast here
    /// relies on SetStackCountData having shown the icon for the same purchaseResourceType.
    /// </summary>
    private void UpdateCount()
    {
        switch (purchaseResourceType)
        {
            case ServerResourceType.Monster:

                PortraitIconAsMonster monsterIcon = portraitIcon.uiRewardIcon as PortraitIconAsMonster;
                monsterIcon.UpdateDisplayAtCount(currentCount * purchaseCountUnit);

                break;

            case ServerResourceType.Gene:

                PortraitIconAsPlayer playerIcon = portraitIcon.uiRewardIcon as PortraitIconAsPlayer;
                playerIcon.SetGeneCount(currentCount * purchaseCountUnit);

                break;

            case ServerResourceType.Item:

                PortraitIconAsItem itemIcon = portraitIcon.uiRewardIcon as PortraitIconAsItem;
                itemIcon.UpdateDisplayAtCount(currentCount * purchaseCountUnit);

                break;
        }


        countLabel.text = (costPerOne * currentCount).ToString();


        // Minus turns off once the count is at or below the minimum.
        if (minCount >= currentCount)
        {
            minusButton.state = ButtonState.Off;
        }
        else
        {
            minusButton.state = ButtonState.On;
        }

        // Plus turns off at the maximum, or when the balance of the cost currency cannot pay for
        // one more step. For example, with costPerOne 50, currentCount 3 and a coin balance of
        // 190, the next total of 50 * 4 = 200 exceeds 190, so plus turns off. Cost types not
        // listed here are not checked against any balance.
        if (maxCount <= currentCount)
        {
            plusButton.state = ButtonState.Off;
        }
        else
        {
            if (costType == RewardType.Coin && LordUserManager.instance.lordUser.coin < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.HonorCoin && LordUserManager.instance.lordUser.honorCoin < (costPerOne * (currentCount +1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.CoinEvent && LordUserManager.instance.lordUser.eventCoin < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.SoulStone && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.SoulStone) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.SoulGearChangePiece && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.SoulGearChangePiece) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.DefenseCoin1 && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.DefenseCoin1) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.DefenseCoin2 && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.DefenseCoin2) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.DefenseCoin3 && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.DefenseCoin3) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else if (costType == RewardType.WorldBossCoin && InventoryItemManager.instance.GetItemCount((int)InventoryItemMasterType.WorldBossCoin) < (costPerOne * (currentCount + 1)))
            {
                plusButton.state = ButtonState.Off;
            }
            else
            {
                plusButton.state = ButtonState.On;
            }
        }
            
    }

    /// <summary>
    /// Adds one step only while the plus button is on and the maximum is not yet reached, playing
    /// an OK or a cancel sound. A false result tells the repeat coroutine to stop.
    /// </summary>
    private bool TryPlus()
    {
        if (plusButton.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        if (maxCount <= currentCount)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        currentCount += 1;
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        UpdateCount();

        return true;
    }

    /// <summary>
    /// Mirrors TryPlus, checking the minus button and the minimum instead.
    /// </summary>
    private bool TryMinus()
    {
        if (minusButton.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        if (minCount >= currentCount)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        currentCount -= 1;
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        UpdateCount();

        return true;
    }

    /// <summary>
    /// Stops any hold repeat first, so the tap adds exactly one step on its own.
    /// </summary>
    public void OnClickPlusButton(GameObject go)
    {
        StopAllCoroutines();
        TryPlus();
    }

    /// <summary>
    /// Called with true on press and false on release. A press while another hold is active is
    /// ignored. Release stops all coroutines and clears pressedTime, so the next hold is timed from
    /// zero.
    /// </summary>
    public void OnPressPlusButton(GameObject go, bool state)
    {

        if (isPressButton && state)
            return;

        isPressButton = state;
        // Only the first press of a hold records the start time.
        if (pressedTime == DateTime.MinValue)
        {
            pressedTime = DateTime.UtcNow;
        }

        if (isPressButton)
        {
            StartCoroutine(OnPlusButton());
        }
        else
        {
            StopAllCoroutines();
            pressedTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Waits 1 s, steps once, then keeps stepping until TryPlus fails. The interval is 0.1 s
    /// divided by accelPhase: after more than 1 s of holding it is 0.1 s, after more than 3 s it is
    /// 0.05 s, and after more than 5 s it is about 0.033 s.
    /// </summary>
    private IEnumerator OnPlusButton()
    {
        yield return new WaitForSeconds(firstButtonPressTime);

        if (!TryPlus())
            yield break;

        while (true)
        {
            if ((DateTime.UtcNow - pressedTime).TotalSeconds > 5.0)
            {
                accelPhase = 3;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 3.0)
            {
                accelPhase = 2;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 1.0)
            {
                accelPhase = 1;
            }

            yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);

            if (!TryPlus())
                yield break;
        }
    }

    /// <summary>
    /// Works like the plus tap, stepping down once.
    /// </summary>
    public void OnClickMinusButton(GameObject go)
    {
        StopAllCoroutines();
        TryMinus();
    }

    /// <summary>
    /// Uses the same press logic as the plus button and shares isPressButton and pressedTime with
    /// it.
    /// </summary>
    public void OnPressMinusButton(GameObject go, bool state)
    {

        if (isPressButton && state)
            return;

        isPressButton = state;
        if (pressedTime == DateTime.MinValue)
        {
            pressedTime = DateTime.UtcNow;
        }

        if (isPressButton)
        {
            StartCoroutine(OnMinusButton());
        }
        else
        {
            StopAllCoroutines();
            pressedTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Uses the same timing as OnPlusButton but steps down until TryMinus fails.
    /// </summary>
    private IEnumerator OnMinusButton()
    {
        yield return new WaitForSeconds(firstButtonPressTime);

        if (!TryMinus())
            yield break;

        while (true)
        {
            if ((DateTime.UtcNow - pressedTime).TotalSeconds > 5.0)
            {
                accelPhase = 3;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 3.0)
            {
                accelPhase = 2;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 1.0)
            {
                accelPhase = 1;
            }

            yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);

            if (!TryMinus())
                yield break;
        }
    }

    /// <summary>
    /// Passes currentCount, the number of steps rather than the resource amount, to the handler
    /// before the window closes.
    /// </summary>
    public void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (OnResultCountHandler != null)
            OnResultCountHandler(currentCount);

        GUIManager.instance.CloseWindow(WindowType.StackCount);
    }

    /// <summary>
    /// Serves the cancel button, the background tap and the back action alike. It closes the window
    /// without calling the result handler.
    /// </summary>
    public void OnClickCancelButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        GUIManager.instance.CloseWindow(WindowType.StackCount);
    }
}

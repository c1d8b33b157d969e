/*
 * A popup that lists the purchasable entries of a single shop tab in a recycling scroll view.
 * Awake fills the fixed labels and shows or hides the legal-notice controls by the country
 * reported for the GUI. OnEnable hides the main game GUI, registers the close action with the
 * back-button stack and attaches the button handlers, and OnDisable reverses each of these. Every
 * OpenWindow rebuilds the list: SetShop picks the tab, MakeShopList filters and sorts the shop
 * data, and the scroll view calls UpdateItemsAsDraggable to bind each row.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniShopGUI : WindowGUI
{
    #region Public Variables

    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private ShopListGUI shopListGUI;

    [SerializeField]
    GameObject localizeBarGameObject;

    [SerializeField]
    SpriteOnOff showSpecialTradeLowButton;

    [SerializeField]
    SpriteOnOff showPurchaseTradeLowButton;

    [SerializeField]
    SpriteOnOff showOwendGoodsButton;

    [SerializeField]
    UILabel uiSubscriptionTerms;

    [SerializeField]
    UIButton uiViewSubscriptionTermsButton;

    #endregion

    #region Protected Variables
    /// <summary>
    /// Holds the tabs to show; SetShop replaces it with a one-element list on each open.
    /// </summary>
    private List<ShopListTable> tabList = new List<ShopListTable>();

    [SerializeField]
    protected UIScrollView2 scrollView;
    protected GameObject shopListItem;

    protected List<UIListItem> scrollItems = new List<UIListItem>();

    /// <summary>
    /// Rows bound by UpdateItemsAsDraggable, filtered to the chosen tab and sorted by display
    /// number.
    /// </summary>
    private List<ShopData> shopDataList = new List<ShopData>();

    #endregion

    #region Function Part

    // Use this for initialization
    protected override void Awake() 
    {
        base.Awake();

        titleLabel.text = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);
        showSpecialTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowSpecialTradeLow));
        showPurchaseTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowPurchaseTradeLow));
        showOwendGoodsButton.SetLabel(StringTableManager.GetString(UIText.OwnProperty));

        // Korea only sets and shows the subscription terms and leaves the other country controls
        // as they were authored. Japan shows both trade buttons and the bar, Germany shows the bar
        // without the buttons, and every other country hides the bar and the terms.
        switch (GameConfig.instance.GetCountryOnGUI())
        {
            case VALRITOCountry.Korea:
                uiSubscriptionTerms.text = StringTableManager.GetString(UIText.SubscriptionTerms);
                uiViewSubscriptionTermsButton.titleText = StringTableManager.GetString(UIText.ViewSubscriptionTerms);
                uiSubscriptionTerms.gameObject.SetActive(true);
                break;
            case VALRITOCountry.Japan:
                showSpecialTradeLowButton.gameObject.SetActive(true);
                showPurchaseTradeLowButton.gameObject.SetActive(true);
                localizeBarGameObject.SetActive(true);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;
            case VALRITOCountry.Germany:
                showSpecialTradeLowButton.gameObject.SetActive(false);
                showPurchaseTradeLowButton.gameObject.SetActive(false);
                localizeBarGameObject.SetActive(true);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;
            default:
                localizeBarGameObject.SetActive(false);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;
        }

    }

    protected override void OnEnable() 
    {
        // The game GUI is hidden while this popup is open; OnDisable sets the flag back and
        // reopens it.
        GUIManager.instance.uiGameGUI.isShowPopup = false;
        GUIManager.instance.uiGameGUI.CloseWindow();

        base.OnEnable();

        // Registers OnClickClose as the back-button action for this popup; OnDisable removes the
        // same delegate, so enable and disable must stay paired.
        InputController.instance.PushPopup(OnClickClose, false);

        // Handlers are added on each enable and removed on each disable, so repeated opening does
        // not stack duplicate calls.
        UIEventListener.Get( closeButton.gameObject ).onClick += OnClickClose;
        UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick += OnClickShowSpecialTradeLowButton;
        UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick += OnClickShowPurchaseTradeLowButton;
        UIEventListener.Get(showOwendGoodsButton.gameObject).onClick += OnClickShowOwendGoodsButton;
        UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick += OnViewSubscriptionTermsButtonPressed;
    }

    protected override void OnDisable() 
    {
        // The null checks let OnDisable run during teardown, when the input controller or
        // serialized references may already be gone.
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickClose);
        }

        base.OnDisable();
        GUIManager.instance.uiGameGUI.isShowPopup = true;
        GUIManager.instance.uiGameGUI.OpenWindow();

        if (closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick -= OnClickClose;
        }

        if (showSpecialTradeLowButton != null)
        {
            UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick -= OnClickShowSpecialTradeLowButton;
        }

        if (showPurchaseTradeLowButton != null)
        {
            UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick -= OnClickShowPurchaseTradeLowButton;
        }

        if (showOwendGoodsButton != null)
        {
            UIEventListener.Get(showOwendGoodsButton.gameObject).onClick -= OnClickShowOwendGoodsButton;
        }

        if(uiViewSubscriptionTermsButton != null)
        {
            UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick -= OnViewSubscriptionTermsButtonPressed;
        }
    }

    public void SetShop()
    {
        shopDataList.Clear();

        // 월드맵 상점 하나만 사용
        tabList = new List<ShopListTable>() { ShopListTableManager.instance.GetDataByShopListID(1001) };

        int index = 0;
        MakeShopList(index);
    }

    private void MakeShopList(int index)
    {
        scrollView.ResetPosition();

        WidgetGUIPrefabs ui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        shopListItem = ui.normalShopListItem.gameObject;

        // An index past the tab list or marked invalid initializes the scroll view with zero rows.
        if (index >= tabList.Count || Global.IsInvalidValue( index ))
        {
            scrollView.Init(0, UpdateItemsAsDraggable, shopListItem, -1);
        }
        else
        {
            // Keeps only shop entries whose tabId equals the tab's shoplistId, then sorts them
            // ascending by displayNum, so displayNum 1, 3, 2 shows in the order 1, 2, 3.
            shopDataList = new List<ShopData>(System.Array.FindAll(ShopDataManager.instance.data, element => element.tabId == tabList[index].shoplistId));

            shopDataList.Sort((ShopData element1, ShopData element2) => { return element1.displayNum.CompareTo(element2.displayNum); });

            // The template is scaled to 0.8 only while Init builds rows from it, then set back to
            // one so the shared prefab is left at its normal scale.
            shopListItem.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            scrollView.Init(shopDataList.Count, UpdateItemsAsDraggable, shopListItem, -1);
            shopListItem.transform.localScale = Vector3.one;
        }
        scrollView.UpdateItemCallback();
    }

    public override bool OpenWindow()
    {
        // The list is rebuilt on every open, so the rows reflect the current shop data.
        bool isOpened = base.OpenWindow();

        SetShop();

        return isOpened;
    }

    /// <summary>
    /// Called by the scroll view for each row. Invalid or out-of-range indices hide the row instead
    /// of binding stale data, and each row object is recorded in scrollItems only once.
    /// </summary>
    protected void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        NormalShopListItem listItem = item.Target.GetComponent<NormalShopListItem>();

        if (Global.IsInvalidValue(index))
        {
            listItem.gameObject.SetActive(false);
            return;
        }

        if (index >= shopDataList.Count)
        {
            listItem.gameObject.SetActive(false);
            return;
        }

        listItem.SetData(shopDataList[index]);
        listItem.gameObject.SetActive(true);

        if (!scrollItems.Contains(item))
        {
            scrollItems.Add(item);
        }
    }

    private void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        // The mission check runs after the window is closed.
        GUIManager.instance.CloseWindow(WindowType.MiniShop);

        // 미션UI 체크
        GameStage.instance.missionMgr.CheckCompletedMission
            (MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, StringTableManager.GetString(UIText.AllDiedInMainMission));
    }

    public void OnClickShowSpecialTradeLowButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    }

    public void OnClickShowPurchaseTradeLowButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    }

    public void OnClickShowOwendGoodsButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Opens the owned-property window on top of this one without closing it.
        GUIManager.instance.OpenWindow(WindowType.OwnProperty);
    }

    private void OnViewSubscriptionTermsButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    #endregion
}

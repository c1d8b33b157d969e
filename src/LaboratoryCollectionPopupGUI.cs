/*
 * Runs an inspector-wired popup panel for one goods collection. The class is not a MonoBehaviour,
 * so whatever holds it must forward Awake, Start and OnDestroy. Awake fills the fixed captions
 * from the string table, Start subscribes the two button handlers, and OnDestroy removes them.
 * OpenWindow registers the close handler with InputController, shows the root and fills level,
 * experience, amount, timer and price from GoodsCollectionManager and ShopDataManager. Both button
 * handlers hide the window through CloseWindow, raise their event and play a touch sound.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryCollectionPopupGUI
{
    [SerializeField]
    private      GameObject  uiRoot;
    [SerializeField]
    private      UIButton    uiCloseButton;
    [SerializeField]
    private      UILabel     uiWindowNames;
    [SerializeField]
    private      UILabel     uiLevelText;
    [SerializeField]
    private      UILabel     uiLevel;
    [SerializeField]
    private      UISlider    uiExp;
    [SerializeField]
    private      UILabel     uiLevelDesc;
    [SerializeField]
    private      UILabel     uiTimeText;
    [SerializeField]
    private      UILabel     uiTime;
    [SerializeField]
    private      UILabel     uiAmountText;
    [SerializeField]
    private      UILabel     uiAmount;
    [SerializeField]
    private      UIButton    uiPaymentButton;
    [SerializeField]
    private      UILabel     uiPaymentText;
    [SerializeField]
    private      UILabel     uiPaymentAmount;

    public delegate void        OnPressedCloseButtonHandler(GoodsCollectionType type);
    public event OnPressedCloseButtonHandler    OnPressedCloseButtonEvent;
    public delegate void        OnPressedPaymentButtonHandler(GoodsCollectionType type);
    public event OnPressedPaymentButtonHandler    OnPressedPaymentButtonEvent;

    /// <summary>
    /// The level is zero-padded to two digits, so 7 shows "Lv.07" and 123 stays "Lv.123"; the bar
    /// fill is a float ratio, so a maxExp of 0 gives infinity or NaN rather than an exception.
    /// </summary>
    public void SetLevel(int level, int currentExp, int maxExp)
    {
        uiLevel.text   = string.Format("Lv.{0:d2}", level);
        uiExp.value    = (float)currentExp / (float)maxExp;
    }

    /// <summary>
    /// Seconds are split by repeated %60 and /60: 3725 gives 5 seconds, then 62 leaves 2 minutes,
    /// then 1 hour, shown as "01 : 02 : 05"; hours are not wrapped at 24.
    /// </summary>
    public void SeAmount(int currentFreeAmount, int maxFreeAmount, int remainTimeForFull, int currentPayCount, int maxPayCount)
    {
        uiAmount.text  = maxFreeAmount.ToString();
        int sec        = remainTimeForFull % 60; remainTimeForFull /= 60;
        int min        = remainTimeForFull % 60; remainTimeForFull /= 60;
        int hour       = remainTimeForFull; 
        uiTime.text    = string.Format("{0:d2} : {1:d2} : {2:d2}", hour, min, sec);
        // The payment button is visible only while paid collections remain and the free amount is
        // below its maximum; 3 of 5 free with 1 paid left shows it, 5 of 5 hides it.
        SetActiveCollection((currentFreeAmount > 0), (currentPayCount > 0 && currentFreeAmount < maxFreeAmount));
    }

    private void SetActiveCollection(bool isFreeActive, bool isPayActive)
    {
        uiPaymentButton.gameObject.SetActive(isPayActive);
    }

    /// <summary>
    /// Only fixed captions are set here; the numeric labels are filled each time OpenWindow runs.
    /// </summary>
    public void Awake()
    {
        uiWindowNames.text  = StringTableManager.GetString(UIText.LaboratorCollectionName);
        uiLevelText.text    = StringTableManager.GetString(UIText.LaboratorPopupLevelText);
        uiLevelDesc.text    = StringTableManager.GetString(UIText.LaboratorPopupLevelDesc);
        uiTimeText.text     = StringTableManager.GetString(UIText.LaboratorPopupTimeText);
        uiAmountText.text   = StringTableManager.GetString(UIText.LaboratorPopupCollectionAmountText);
        uiPaymentText.text  = StringTableManager.GetString(UIText.LaboratorPopupCollectionPaymentText);
    }

    public void Start()
    {
        UIEventListener.Get(uiCloseButton.gameObject).onClick   += OnCloseButtonPressed;
        // The payment button uses onPress rather than onClick, so its handler receives both the
        // press and the release.
        UIEventListener.Get(uiPaymentButton.gameObject).onPress += OnPaymentButtonPressed;
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    /// <summary>
    /// Each unsubscribe is skipped when its button reference is null.
    /// </summary>
    public void OnDestroy()
    {
        if(uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick   -= OnCloseButtonPressed;
        };
        
        if(uiPaymentButton != null)
        {
            UIEventListener.Get(uiPaymentButton.gameObject).onPress -= OnPaymentButtonPressed;
        };
    }

    public bool     OpenWindow(GoodsCollectionType type)
    {
        // The same method is registered here and removed in CloseWindow, so the two calls must
        // keep passing the same handler.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);

        uiRoot.SetActive(true);
        SetLevel(GoodsCollectionManager.instance.GetLevel(type), 
                 GoodsCollectionManager.instance.GetCurrentExp(type),
                 GoodsCollectionManager.instance.GetMaxExp(type));
        SeAmount(GoodsCollectionManager.instance.GetCurrentAmount(type), 
                 GoodsCollectionManager.instance.GetMaxAmount(type),
                 GoodsCollectionManager.instance.GetMaxTimeForFull(type),
                 GoodsCollectionManager.instance.GetCurrentImmediateCollectionCount(type),
                 GoodsCollectionManager.instance.GetMaxImmediateCollectionCount(type));
        // The price comes from shop data for the Collection contents type and does not depend on
        // the type passed in.
        uiPaymentAmount.text = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.Collection).ToString();

        return (true);
    }

    public bool     CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        uiRoot.SetActive(false);
        return (true);
    }

    /// <summary>
    /// The window is hidden before the event fires, so listeners find it closed; the event reports
    /// Gold whatever type was opened.
    /// </summary>
    private void OnCloseButtonPressed(GameObject go)
    {
        CloseWindow();
        if(OnPressedCloseButtonEvent != null)
        {
            OnPressedCloseButtonEvent(GoodsCollectionType.Gold);
        }
        SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
    }

    private void OnPaymentButtonPressed(GameObject go, bool isPressed)
    {
        // Only the release (isPressed false) acts, so one tap closes the window once.
        if(isPressed == true)
        {
            return;
        }

        CloseWindow();
        if(OnPressedPaymentButtonEvent != null)
        {
            OnPressedPaymentButtonEvent(GoodsCollectionType.Gold);
        }
        SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
    }
}

/*
 * Runs an inspector-wired popup panel for one draw-cuts type, with Awake, Start and OnDestroy
 * forwarded by an owning component. Awake sets the fixed captions from the string table, and Start
 * subscribes the close button, which OnDestroy unsubscribes. OpenWindow pushes the close handler
 * onto InputController's popup stack, shows the root and fills level, experience, free count and
 * default amount from GoodsDrawCutsManager. Closing removes that handler, hides the root, raises
 * the close event and plays a touch sound.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryDrawCutsPopupGUI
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
    private      UILabel     uiAmountText;
    [SerializeField]
    private      UILabel     uiAmount;
    [SerializeField]
    private      UILabel     uiFreeCountText;
    [SerializeField]
    private      UILabel     uiFreeCount;

    public delegate void        OnPressedCloseButtonHandler(GoodsDrawCutsType type);
    public event OnPressedCloseButtonHandler    OnPressedCloseButtonEvent;
    public delegate void        OnPressedPaymentButtonHandler(GoodsDrawCutsType type);
    public event OnPressedPaymentButtonHandler    OnPressedPaymentButtonEvent;

    public void SetLevel(int level, int currentExp, int maxExp)
    {
        uiLevel.text   = string.Format("Lv.{0:d2}", level);
        // The fill is a float ratio, so 30 of 120 gives 0.25; a maxExp of 0 yields infinity or NaN
        // instead of throwing.
        uiExp.value    = (float)currentExp / (float)maxExp;
    }

    /// <summary>
    /// The label shows the current free count as a plain number, for example 3 as "3".
    /// </summary>
    public void SetCount(int currentFreeCount, int maxFreeCount, int currentPayCount, int maxPayCount)
    {
        uiFreeCount.text  = currentFreeCount.ToString();
    }

    public void SetAmount(int defaultAmount)
    {
        uiAmount.text  = defaultAmount.ToString();
    }

    /// <summary>
    /// Only fixed captions are set here; the numbers are refreshed by OpenWindow each time it
    /// opens.
    /// </summary>
    public void Awake()
    {
        uiWindowNames.text  = StringTableManager.GetString(UIText.LaboratorDrawCutsName);
        uiLevelText.text    = StringTableManager.GetString(UIText.LaboratorPopupLevelText);
        uiLevelDesc.text    = StringTableManager.GetString(UIText.LaboratorPopupLevelDesc);
        uiAmountText.text   = StringTableManager.GetString(UIText.LaboratorPopupDrawCutsAmountText);
        uiFreeCountText.text= StringTableManager.GetString(UIText.LaboratorPopupDrawCutsFreeCountText);
    }

    /// <summary>
    /// The close button is wired on click; OnDestroy removes this same subscription.
    /// </summary>
    public void Start()
    {
        UIEventListener.Get(uiCloseButton.gameObject).onClick   += OnCloseButtonPressed;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {
    }

    public void OnDestroy()
    {
        // The unsubscribe is skipped when the button reference is null.
        if(uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick   -= OnCloseButtonPressed;
        };
    }

    public bool     OpenWindow(GoodsDrawCutsType type)
    {
        // The handler pushed here is the one CloseWindow removes, so both must name the same
        // method.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);

        uiRoot.SetActive(true);
        SetLevel(GoodsDrawCutsManager.instance.GetLevel(type), 
                 GoodsDrawCutsManager.instance.GetCurrentExp(type),
                 GoodsDrawCutsManager.instance.GetMaxExp(type));
        SetCount(GoodsDrawCutsManager.instance.GetCurrentFreeCount(type), 
                 GoodsDrawCutsManager.instance.GetMaxFreeCount(type),
                 GoodsDrawCutsManager.instance.GetCurrentPayCount(type),
                 GoodsDrawCutsManager.instance.GetMaxPayCount(type));
        SetAmount(GoodsDrawCutsManager.instance.GetDefaultAmount(type));
        // The free-count caption is hidden on every open, while the count label keeps the value
        // from SetCount.
        uiFreeCountText.gameObject.SetActive(false);

        return (true);
    }

    public bool     CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        uiRoot.SetActive(false);
        return (true);
    }

    /// <summary>
    /// The window is hidden first, then listeners are told; the event always reports ManaStone.
    /// </summary>
    private void OnCloseButtonPressed(GameObject go)
    {
        CloseWindow();
        if(OnPressedCloseButtonEvent != null)
        {
            OnPressedCloseButtonEvent(GoodsDrawCutsType.ManaStone);
        }
        SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
    }

    private void OnPaymentButtonPressed(GameObject go, bool isPressed)
    {
        // A press (true) is ignored and only the release acts, so one tap triggers once.
        if(isPressed == true)
        {
            return;
        }

        CloseWindow();
        if(OnPressedPaymentButtonEvent != null)
        {
            OnPressedPaymentButtonEvent(GoodsDrawCutsType.ManaStone);
        }
        SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
    }
}

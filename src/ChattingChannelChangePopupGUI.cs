/*
 * Popup for typing a chat channel number. Start sets the texts and adds the button handlers, and
 * OnDestroy removes them. OpenWindow hands the cancel handler to InputController and CloseWindow
 * takes it back. OK checks the input and sends a join request but leaves the popup open.
 */
using UnityEngine;

public class ChattingChannelChangePopupGUI : WindowGUI 
{
	#region Public Variables
	#endregion
	
	#region Private Variables
	[SerializeField]
	private UIInput uiInputText;
    [SerializeField]
    private UIButton uiOKButton;
    [SerializeField]
    private UIButton uiCancelButton;
    [SerializeField]
    private UILabel uiTitle;
    [SerializeField]
    private UILabel uiDesc;

	#endregion
	
	#region Unity Life Cycle
	protected override void Awake()
	{
        
	}
    protected override void OnEnable()
	{
		
	}
	
    /// <summary>
    /// Clears the input on every hide, so a reopened popup starts empty.
    /// </summary>
    protected override void OnDisable()
	{
        if (uiInputText != null)
        {
            uiInputText.value = string.Empty;
        }
	}
	
	protected override void Start()
	{
		// Added in Start and removed in OnDestroy, so handlers live for the object's lifetime
		// rather than each open.
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOnButtonPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
        uiTitle.text = StringTableManager.GetString(UIText.ChattingChannelChangeTitle);
        uiDesc.text = StringTableManager.GetString(UIText.ChattingChannelChangeDesc);
        uiInputText.mDefaultText = StringTableManager.GetString(UIText.ChattingChannelInput);
        uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
        uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
	}
	
	protected override void OnDestroy()
	{
        if (uiOKButton != null)
        {
            UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOnButtonPressed;
        }
        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
        }		
	}
	#endregion
	
	#region Protected & Public Functions
    public override bool OpenWindow()
    {
        // Registers the cancel handler with InputController before opening; CloseWindow removes
        // the same handler.
        InputController.instance.PushPopup(OnCancelButtonPressed, false);
        return base.OpenWindow();
    }
    public override bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        return base.CloseWindow();
    }
	#endregion
	
	#region Private Functions
	#endregion
	
	#region UI Event Functions
    private void OnOnButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Empty input is ignored with no message. Input that is not a number or is out of int range
        // gets the range message.
        if (string.IsNullOrEmpty(uiInputText.value))
        {
            return;
        }
        int channel;
        // Accepts 0 to 99 inclusive: "7" passes, while "100", "-1" or "abc" get the range message.
        if (!int.TryParse(uiInputText.value, out channel) || channel < 0 || channel > 99) 
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.ChattingCannelRangeError);
            return;
        }
        // The current channel gets a message and no request.
        if (channel == GameConfig.instance.chattingChannel)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.ChattingCannelSame);
            return;
        }
        
        NetworkManager.instance.ChattingChannelJoin(channel, ChatTabType.Common);
	}
    /// <summary>
    /// Calls the overridden CloseWindow, which also unregisters this handler from InputController.
    /// </summary>
    private void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }
	#endregion
}

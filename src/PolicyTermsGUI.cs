/*
 * Shows the policy terms window with localized texts. OK stores the agreement in GameConfig,
 * closes the window and sends it to the server. Cancel closes the window and shows a must-agree
 * message whose dismissal reopens it, so the player can't move on without agreeing.
 */
using UnityEngine;

public class PolicyTermsGUI : WindowGUI
{
    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel policyTermsGuide;

    [SerializeField]
    private SpriteOnOff policyTermsButton;

	[SerializeField]
    private UIButton cancelButton;

    [SerializeField]
    private UIButton OKButton;
	
    protected override void Awake()
    {
        base.Awake();

        titleLabel.text = StringTableManager.GetString(UIText.PolicyTerms);
        policyTermsGuide.text = StringTableManager.GetString(UIText.PolicyTermsGuide);
        policyTermsButton.SetLabel(titleLabel.text);

        cancelButton.titleText
            = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
        OKButton.titleText
            = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
    }
	
    protected override void OnEnable()
    {
		// The back input maps to cancel while the window is shown; OnDisable removes it.
		InputController.instance.PushPopup(OnClickCancelButton);

        // Handlers are added on each enable and removed on disable, so they never stack.
        UIEventListener.Get(policyTermsButton.gameObject).onClick += OnClickPolicyTermsLinkButton;
        UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancelButton;
        UIEventListener.Get(OKButton.gameObject).onClick += OnClickOKButton;
    }

    protected override void OnDisable()
    {
		InputController.instance.RemoveAtPopupAction(OnClickCancelButton);

        // Unity's == null is also true for destroyed objects, so teardown skips buttons that are
        // already gone.
        if (policyTermsButton != null)
        {
            UIEventListener.Get(policyTermsButton.gameObject).onClick -= OnClickPolicyTermsLinkButton;
        }

        if (cancelButton != null)
        {
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancelButton;
        }

        if (OKButton != null)
        {
            UIEventListener.Get(OKButton.gameObject).onClick -= OnClickOKButton;
        }
    }
    
    public void OnClickPolicyTermsLinkButton(GameObject go)
    {
        // Only plays a sound; no link is opened here.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    public void OnClickCancelButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		GUIManager.instance.CloseWindow(WindowType.PolicyTerms);
		// Closing this message reopens the window through OnResultConfigCancel.
		AlarmManager.instance.AlarmClientMessage(ClientMessage.YouHaveToAgreePolicyTerms, OnResultConfigCancel, false);
    }

	void OnResultConfigCancel(MessageBoxResult result)
	{
		GUIManager.instance.OpenWindow(WindowType.PolicyTerms);
	}

    public void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GameConfig.instance.policyTermsAgreement = (int)PolicyTermsAgreement.Agree;

        GUIManager.instance.CloseWindow(WindowType.PolicyTerms);
        NetworkManager.instance.SendTermsConditions();

    }
}

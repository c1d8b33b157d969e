/*
 * Asks the player to rate the app, with three choices: remind later, review now or decline.
 * OpenWindow registers the decline handler as the back action, fills every label from the string
 * table and opens the window. Each button closes the window and saves the choice together with the
 * current time through ES2. The review button then also opens the rating page.
 */
using System;
using UnityEngine;

public class UserReviewPopupGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiPopupTitle;
    [SerializeField]
    private UILabel uiDesc;
    [SerializeField]
    private UIButton uiRemindButton;
    [SerializeField]
    private UILabel uiRemind;
    [SerializeField]
    private UIButton uiReviewButton;
    [SerializeField]
    private UILabel uiReview;
    [SerializeField]
    private UIButton uiCancelButton;
    [SerializeField]
    private UILabel uiCancel;

    #region WindowGUI Methods
    protected override void Awake()
    {
    }

    /// <summary>
    /// These subscriptions are removed in OnDisable, which checks for buttons that have already
    /// been destroyed.
    /// </summary>
    protected override void OnEnable()
    {
        UIEventListener.Get(uiRemindButton.gameObject).onClick   += this.OnRemindButtonPressed;
        UIEventListener.Get(uiReviewButton.gameObject).onClick   += this.OnReviewButtonPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick   += this.OnCancelButtonPressed;
    }

    protected override void OnDisable()
    {
        if (uiRemindButton != null)
        {
            UIEventListener.Get(uiRemindButton.gameObject).onClick   -= this.OnRemindButtonPressed;
        }

        if (uiReviewButton != null)
        {
            UIEventListener.Get(uiReviewButton.gameObject).onClick   -= this.OnReviewButtonPressed;
        }

        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick   -= this.OnCancelButtonPressed;
        }
    }

    /**
     *  팝업은 연다.
     */
    public override bool OpenWindow()
    {
        // The back action counts as a decline.
        InputController.instance.PushPopup(this.OnCancelButtonPressed); // 뒤로가기 처리

        uiPopupTitle.text = StringTableManager.GetString (UIText.RatePopupTitle);
		uiDesc.text = StringTableManager.GetString (UIText.RatePopupDescription);
		uiRemind.text = StringTableManager.GetString (UIText.RatePopupRemind);
		uiReview.text = StringTableManager.GetString (UIText.RatePopupAccept);
		uiCancel.text = StringTableManager.GetString (UIText.RatePopupDecline);


		return base.OpenWindow();
    }

    protected override void OnDestroy()
    {
        
    }

    /**
     *  팝업은 닫는다.
     */
    public override bool CloseWindow()
    {
        //팝업을 닫는다.
        bool result = base.CloseWindow();

        return result;
    }
    #endregion WindowGUI Methods

    #region Events
    /// <summary>
    /// Stores the choice as its ReviewChoice integer under one key and the time under another, both
    /// in the option save data. Each call overwrites both values, so only the latest choice and its
    /// time are kept.
    /// </summary>
    private void SaveUserReviewChoice(int result)
    {
        string resultPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "reviewResult");
        string datePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "reviewDate");

        // Local time as DateTime ticks, counted in 100-nanosecond units.
        long tick = System.DateTime.Now.Ticks;
        
        ES2.Save(result, resultPath);
        ES2.Save(tick, datePath);
    }

    /// <summary>
    /// Remind later: closes the window first, then saves ReviewChoice.Remind.
    /// </summary>
    void OnRemindButtonPressed (GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        // 다음에 하기
        CloseWindow();

        //다음에 하기 저장
        SaveUserReviewChoice((int)ReviewChoice.Remind);
    }

    /// <summary>
    /// Decline: closes the window, then saves ReviewChoice.Decline.
    /// </summary>
    void OnCancelButtonPressed (GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        // 안함
        CloseWindow();

        // 안함 저장
        SaveUserReviewChoice((int)ReviewChoice.Decline);
    }

    /// <summary>
    /// Saves Accept before opening the rating page at GameDefs.GooglePlayUrl.
    /// </summary>
    void OnReviewButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // 지금 할래
        CloseWindow();

        // 지금 할래 저장
        SaveUserReviewChoice((int)ReviewChoice.Accept);

        AndroidNativeUtility.OpenAppRatingPage(GameDefs.GooglePlayUrl);  
            
            
    }
    #endregion
}

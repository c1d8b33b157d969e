/*
 * Shows a short message that fades in, stays, fades out and closes by itself. OpenWindow starts
 * the fade chain with HOTween, opens the base window and moves it under the title scene's anchor
 * when one exists, otherwise under the GUI anchor. When the fade-in completes, it starts the
 * delayed fade-out; when the fade-out completes, it closes the window and parents it back under
 * MessageBoxManager. With the default values the toast lasts 0.3 + 2.0 + 0.3 = 2.6 s.
 */
using UnityEngine;
using Holoville.HOTween;

public class ToastMessageBoxGUI : WindowGUI
{
    [SerializeField]
    private UIPanel uiMessageBoxPanel;
    [SerializeField]
    private UILabel uiMessage;

    [SerializeField]
    //켜지고 있는 시간.
    private float visibleTime = 2.0f;
    [SerializeField]
    //켜질때 걸리는 시간.
    private float onOffTime = 0.3f;

    //UI 처리 애니메이션 경과 시간.
    private float accumTime = 0.0f;
    //UI처리 애니메이션 모드.
    public enum ToastAnimationMode
    {
        Opening,
        On,
        Closing,

    }
    private ToastAnimationMode mode;

    #region MonoBehaviour methods
    protected override void Awake()
    {
        // The toast is kept across scene loads and parked under MessageBoxManager while it is
        // closed.
        DontDestroyOnLoad(gameObject);
        if (MessageBoxManager.instance != null)
            transform.parent = MessageBoxManager.instance.transform;
    }

    protected override void OnEnable()
    {

    }

    protected override void OnDisable()
    {

    }

    protected override void Start()
    {
    }

    protected override void OnDestroy()
    {

    }
    #endregion

    #region WindowGUI methods
    // 메시지 박스를 연다.
    public bool OpenWindow(string message)
    {
		uiMessage.text = message;

		return OpenWindow();
	}

    // 메시지 박스를 연다.
    public override bool OpenWindow()
    {
        // A second call while the toast is open returns true without restarting the fade or moving
        // the window; OpenWindow(string) has still updated the text by then.
        if (isOpened)
        {
            return true;
        }

        ToastAnimationOn();

        //메뉴 연다
        bool result = base.OpenWindow();

        //앵커 설정.
        if (TitleSceneManager.instance != null)
        {
            this.transform.parent = TitleSceneManager.instance.uiAnchor.transform;
        }
        else
        {
            this.transform.parent = GUIManager.instance.uiAnchor.transform;
        }

		
        // Placed 200 units below the anchor's centre at popup depth, with scale and rotation reset
        // after the reparenting.
        this.transform.localPosition = new Vector3(0.0f, -200.0f, GameDefs.PopupPosition.z);
        this.transform.localScale = Vector3.one;
        this.transform.localRotation = Quaternion.identity;

        return result;
    }

    public override bool CloseWindow()
    {

        if (MessageBoxManager.instance != null)
            this.transform.parent = MessageBoxManager.instance.transform;

        //닫는다.
        return base.CloseWindow(); 
    }
    #endregion

    #region protected/private methods

    /**
     *  토스트 메시지 전용으로 처리 할 애니메이션 on 처리.
     */
    private void ToastAnimationOn()
    {
        //동작만 세팅. 
        mode = ToastAnimationMode.Opening;
        accumTime = 0.0f;
        uiMessageBoxPanel.alpha = 0.0f;
        // on off 트윈으로 대신하도록.

        HOTween.To(uiMessageBoxPanel, onOffTime,
                        new TweenParms()
                            .Prop("alpha", 1)
                            .Ease(EaseType.Linear)
                             .OnComplete(ToastAnimationOff)
                    );
    }

    /**
     *  토스트 메시지 전용으로 처리 할 애니메이션 off 처리.
     */
    private void ToastAnimationOff()
    {
        // on off 트윈으로 대신하도록.
        mode = ToastAnimationMode.On;
        accumTime = 0.0f;
        uiMessageBoxPanel.alpha = 1.0f;
        // Fades the panel from 1 to 0 over onOffTime after waiting visibleTime, then closes the
        // window.
        HOTween.To(uiMessageBoxPanel, onOffTime,
                        new TweenParms()
                            .Prop("alpha", 0)
                            .Delay(visibleTime)
                            .Ease(EaseType.Linear)
                            .OnComplete(ToastAnimationClose)
                    );
    }

    /**
     *  토스트 메시지 전용으로 처리 할 닫기 처리.
     */
    private void ToastAnimationClose()
    {
        CloseWindow();
    }
    #endregion // protected/private methods

    /// <summary>
    /// Takes whole seconds. It affects only fade-outs that start after the call.
    /// </summary>
    public void SetVisibleTime(int time = 2)
    {
        visibleTime = time;
    }

} // class ToastMessageBoxGUI

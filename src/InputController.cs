/*
 * Routes touch and back-key input for a scene object that survives scene loads. Battle input works
 * by subscribing handlers to the static EasyTouch gesture events. Swipes pan the camera, pinches
 * zoom it, a tap picks a map tile and a long tap opens character details.
 * InitInpuControllerBattle/RemoveInputEvent and InitInpuControllerBattleUser/RemoveInputEventUser
 * manage two separate handler sets. The flags IsUITouch, isPinching, isSwipeCameraMove and
 * IsOneIgnoreTouch are written by the start and touch-up callbacks and read by the tap, swipe and
 * pinch handlers. Escape presses pop close callbacks from popupList, last in first out.
 * Application pauses fire whichever pause handler was registered last.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputController : MonoBehaviour
{
    [HideInInspector]
    private QuitBox _uiQuitBox;
    /// <summary>
    /// Lazily builds the quit box from the "Anything/QuitBox" GUI prefab under this object on first
    /// read and caches it in _uiQuitBox. The setter is empty, so the getter is the only place the
    /// field is assigned. Awake reads it, so the box exists from startup.
    /// </summary>
    public QuitBox uiQuitBox
    {
        get
        {
            if (_uiQuitBox == null)
            {
                GameObject quitBoxGO = ResourceManager.CreateGUIPrefab("Anything/QuitBox", gameObject);
                _uiQuitBox = quitBoxGO.GetComponent<QuitBox>();
                UtilFunc.SetTransform(_uiQuitBox.gameObject, transform, quitBoxGO.transform);
            }
            return _uiQuitBox;
        }
        private set { }
    }

    /// <summary>
    /// Set by CameraMove and cleared on the next touch-up; while true, the following simple tap and
    /// long tap are ignored, so ending a drag does not select a tile.
    /// </summary>
    private bool isSwipeCameraMove = false;
    /// <summary>
    /// Set when a two-finger touch starts and cleared by the next OnTouchUp; it blocks swipes and
    /// taps and enables the pinch zoom handlers.
    /// </summary>
    private bool isPinching = false;

    /// <summary>
    /// Scales deltaPinch into a zoom step; for example, a deltaPinch of 50 gives 50 * 0.002 = 0.1.
    /// </summary>
    private float mapPinchSpeed = 0.002f;

    public delegate void OnAppBattlePauseEvent();
    /// <summary>
    /// Raised only when the app goes into pause. Each Register method clears the list before
    /// adding, so only the handler registered last stays attached.
    /// </summary>
    public event OnAppBattlePauseEvent OnAppBattlePasue;

    private GameGUI gameGUI;
    private GameCamera gameCameraInit;

    public static float dragTime = 0.2f;
    public static float dragValue = 0.2f;

    /// <summary>
    /// Minimum seconds between handled back presses; Update skips a frame whose press falls within
    /// this gap of beforeBackButtonTime.
    /// </summary>
    private float backButtonGap = 0.2f;
    private float beforeBackButtonTime = 0f;
    /// <summary>
    /// While true, BackButtonProcess returns immediately.
    /// </summary>
    private bool _isPopupBackButtonLock = false;
    public bool isPopupBackButtonLock
    {
        get
        {
            return _isPopupBackButtonLock;
        }

        set
        {
            _isPopupBackButtonLock = value;
        }
    }

    /// <summary>
    /// While true, PushPopup drops callbacks unless told to ignore the tutorial, and back presses
    /// go through the tutorial branch of BackButtonProcess.
    /// </summary>
    private bool _isTutoBackButtonLcok = false;
    public bool isTutoBackButtonLock
    {
        get
        {
            return _isTutoBackButtonLcok;
        }
        set
        {
            _isTutoBackButtonLcok = value;
        }
    }

    /// <summary>
    /// Together with isErrorCodeAlarm, this makes a back press only pop the top popup callback and
    /// skip every other check.
    /// </summary>
    private bool _isDialogIngInBackButton = false;
    public bool isDialogIngInBackButton
    {
        get
        {
            return _isDialogIngInBackButton;
        }
        set
        {
            _isDialogIngInBackButton = value;
        }
    }

    private bool _isErrorCodeAlarm = false;
    public bool isErrorCodeAlarm
    {
        get
        {
            return _isErrorCodeAlarm;
        }
        set
        {
            _isErrorCodeAlarm = value;
        }
    }

    private static InputController _instance = null;
    /// <summary>
    /// Searches the scene on the first read and caches the result; it stays null when no
    /// InputController exists.
    /// </summary>
    public static InputController instance { get { if (_instance == null) { _instance = FindObjectOfType(typeof(InputController)) as InputController; } return _instance; } }

    private UICamera _camera;
    /// <summary>
    /// Prefers GUIManager's UI camera. Without a GUIManager it searches the scene on every read;
    /// _camera only holds the latest result.
    /// </summary>
    private UICamera InputUICamera
    {
        get
        {
            if (GUIManager.instance != null)
            {
                return GUIManager.uiCamera;
            }
            else
            {
                _camera = FindObjectOfType(typeof(UICamera)) as UICamera;
                return _camera;
            }
        }
    }

    /// <summary>
    /// The title scene's anchor takes priority; otherwise GUIManager.instance must exist.
    /// </summary>
    private UIAnchor anchor
    {
        get
        {
            if (TitleSceneManager.instance != null)
            {
                return TitleSceneManager.instance.uiAnchor;
            }

            return GUIManager.instance.uiAnchor;
        }
    }

    void Awake()
    {
        // Because the object survives scene changes, its EasyTouch subscriptions and popup stack
        // carry over between scenes unless they are cleared explicitly.
        DontDestroyOnLoad(gameObject);
        //quit box
        uiQuitBox.CloseWindow();
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // Removing before adding keeps a single subscription across repeated enables. The
        // following RemoveInputEvent leaves only this UI touch-effect handler attached after an
        // enable.
        EasyTouch.On_TouchStart -= OnTouchStartEffectUI;
        EasyTouch.On_TouchStart += OnTouchStartEffectUI;
        RemoveInputEvent();
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStartEffectUI;
        RemoveInputEvent();
    }

    /// <summary>
    /// Calls RemoveInputEvent first so a repeat call does not double-subscribe, and caches the GUI
    /// and camera used later by the tap and swipe handlers. RemoveInputEvent also clears the pause
    /// event, so tutorial regions end up with no pause handler.
    /// </summary>
    public void InitInpuControllerBattle()
    {
        RemoveInputEvent();
        if (gameGUI == null)
        {
            gameGUI = GUIManager.instance.uiGameGUI;
        }

        if (gameCameraInit == null)
        {
            gameCameraInit = GameCamera.instance;
        }
        EasyTouch.On_TouchStart += OnTouchStartDungeon;

        EasyTouch.On_LongTapStart += OnLongTab;
        EasyTouch.On_TouchUp += OnTouchUp;
        EasyTouch.On_SimpleTap += OnSimpleTouchUp;
        EasyTouch.On_Swipe += OnSwipe;

        EasyTouch.On_PinchIn += OnPinchIn;
        EasyTouch.On_PinchOut += OnPinchOut;
        EasyTouch.On_PinchEnd += OnPinchEnd;
        EasyTouch.On_TouchStart2Fingers += OnPinchStart;

        // DungeonManager.instance.curDungeon must already be set before this runs.
        if (GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curDungeon.regionId) != GameStageType.Tutorial)
            RegisterDefaultOnBattlePauseEvent();
    }

    public void RemoveInputEvent()
    {
        // The pause handler is cleared along with the battle gesture handlers. The handlers added
        // by InitInpuControllerBattleUser are not touched here.
        RemovePauseEvent();
        EasyTouch.On_TouchStart -= OnTouchStartDungeon;

        EasyTouch.On_LongTapStart -= OnLongTab;
        EasyTouch.On_TouchUp -= OnTouchUp;
        EasyTouch.On_SimpleTap -= OnSimpleTouchUp;
        EasyTouch.On_Swipe -= OnSwipe;
        EasyTouch.On_PinchIn -= OnPinchIn;
        EasyTouch.On_PinchOut -= OnPinchOut;
        EasyTouch.On_PinchEnd -= OnPinchEnd;
        EasyTouch.On_TouchStart2Fingers -= OnPinchStart;
    }

    void OnDestroy()
    {
        // The EasyTouch events are static, so unsubscribing here keeps them from calling back into
        // a destroyed object.
        OnDisable();
    }

    public void Clear()
    {
        _isErrorCodeAlarm = false;
        // Drops every pending close callback without invoking any of them.
        popupList.Clear();
    }

    void QuitProcess()
    {
        NetworkManager.CallExit();
    }

    /// <summary>
    /// Pops the newest callback and invokes it with GUIManager's gameObject, or null when there is
    /// no GUIManager. Nothing happens when the stack is empty.
    /// </summary>
    void PopupProcess()
    {
        UIEventListener.VoidDelegate onEventCallback = PopPopup();
        if (onEventCallback != null)
        {
            onEventCallback(GUIManager.instance == null ? null : GUIManager.instance.gameObject);
        }
    }

    /// <summary>
    /// 팝업프로세스 스택관리
    /// </summary>
    List<UIEventListener.VoidDelegate> popupList = new List<UIEventListener.VoidDelegate>();

    /// <summary>
    /// Callbacks are pushed here and later consumed in reverse order by back presses. Delegate
    /// equality (same target and method) rejects duplicates, so a popup registering twice still
    /// needs only one back press.
    /// </summary>
    public void PushPopup(UIEventListener.VoidDelegate pushAction, bool isInTutorialIgonre = false)
    {
        if (isTutoBackButtonLock && !isInTutorialIgonre)
        {
            return;
        }

        if (popupList.Contains(pushAction))
        {
            return;
        }

        popupList.Add(pushAction);
    }

    /// <summary>
    /// Takes from the end of the list, so the most recently pushed popup closes first.
    /// </summary>
    private UIEventListener.VoidDelegate PopPopup()
    {
        if (popupList.Count > 0)
        {
            UIEventListener.VoidDelegate onEventCallback = popupList[popupList.Count - 1];
            popupList.RemoveAt(popupList.Count - 1);

            return onEventCallback;
        }
        return null;
    }

    /// <summary>
    /// Removes the first callback equal to action without invoking it; findIndex stays -1 when
    /// nothing matches.
    /// </summary>
    public void RemoveAtPopupAction(UIEventListener.VoidDelegate action)
    {
        int findIndex = -1;

        for (int i = 0; i < popupList.Count; i++)
        {
            if (popupList[i] == action)
            {
                findIndex = i;
                break;
            }
        }

        if (Global.IsValidValue(findIndex))
        {
            popupList.RemoveAt(findIndex);
        }
    }

    /// <summary>
    /// 매뉴버튼 GUI가 Open되어 있아있고 열려 있는 팝업(월드맵 팝업 예외처리) 이 없는경우 종료여부를 체크하여 메뉴버튼 닫다
    /// </summary>
    void BackButtonProcess()
    {
        // 터치 블럭이면 무시
        if (IsEnableUserInput() == false)
        {
            return;
        }


        // The checks run in a fixed order: disabled input, popup lock and a dungeon waiting for a
        // touch each swallow the press before any callback is popped.
        if (isPopupBackButtonLock)
            return;

        if (GUIManager.instance != null)
        {
            DungeonGUIManager dungeonGUIMmr = GUIManager.instance.dungeonGUIManager;

            if (dungeonGUIMmr != null && dungeonGUIMmr.waitForTouchGameObject != null)
            {
                return;
            }
        }

        // In the tutorial branch, the tutorial decides whether back quits; otherwise at most one
        // popup closes, and the method returns either way before the general handling.
        if (isTutoBackButtonLock && !isDialogIngInBackButton && !isErrorCodeAlarm)
        {
            if (TutorialManager.instance.IsPushBackButtonQuitBox())
            {
                QuitProcess();
            }
            else
            {
                if (popupList.Count > 0)
                {
                    PopupProcess();
                }
            }
            return;
        }
        else if (isDialogIngInBackButton || isErrorCodeAlarm)
        {
            PopupProcess();
            return;
        }

        GUIManager guiMain = GUIManager.instance;
        GameStage stageMain = GameStage.instance;
        DungeonManager dungeonMain = DungeonManager.instance;

        // Outside the tutorial and dialog cases, pending popups always take precedence over
        // screen-specific behaviour.
        if (popupList.Count > 0)
        {
            PopupProcess();
        }
        else
        {
            if (guiMain == null && stageMain == null)
            {
                QuitProcess();
            }
            else if (guiMain.IsOpen(WindowType.MainLobby)) //메인로비 에서는 백버튼으로 종료하듯이 물어본다.
            {
                // In the main lobby, back asks to quit instead of navigating.
                QuitProcess();
            }
            else if (guiMain.isLoading)
            {
                return;
            }
            else if (TutorialManager.instance.IsLockPushButton)
            {
                return;
            }
            else if (stageMain != null && stageMain.isStartGame && guiMain.IsOpen(WindowType.MenuButtonGUI))
            {
                // While a started game has the menu open, back acts like pressing the menu's
                // system button.
                MenuButtonGUI menuButtonGUI = guiMain.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI;
                menuButtonGUI.OnSystemButtonPressed(null);
            }
            else if (guiMain.IsOpen(WindowType.GameOver) && guiMain.IsOpen(WindowType.DungeonResult))
            {
                PopupProcess();
            }
            else if (stageMain == null)
            {
                // Without a GameStage, back first closes an open LordInfo window and quits only
                // when none is open.
                LordInfoGUI lordInfoGUI = guiMain.GetWindow(WindowType.LordInfo) as LordInfoGUI;
                if (lordInfoGUI != null)
                {
                    lordInfoGUI.OnCloseButtonPressed(null);
                }
                else
                {
                    QuitProcess();
                }
            }
        }
    }

    void Update()
    {
        // When timeScale is 0, Time.time stops advancing, so the gap check is skipped and every
        // press is handled. Example: a press at t=5.0 blocks one at 5.1, and the reset below
        // clears the timestamp once Time.time passes 5.2.
        if (GameConfig.instance.timeScale != 0f && Time.time - beforeBackButtonTime < backButtonGap)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only Android and the Windows editor react to Escape; other platforms ignore it.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:

                    beforeBackButtonTime = Time.time;
                    BackButtonProcess();
                    break;
                case RuntimePlatform.WindowsEditor:
                    beforeBackButtonTime = Time.time;
                    BackButtonProcess();
                    break;
            }
        }

        //시간간격이 멀어지면 초기화
        if (beforeBackButtonTime != 0f && Time.time - beforeBackButtonTime > backButtonGap)
        {
            beforeBackButtonTime = 0f;
        }
    }

    /// <summary>
    /// Recomputed at every touch start. True when the UI camera ray hits a collider in
    /// GameDefs.ignoreRayMask within 7000 units; the swipe, pinch and tap handlers then do nothing.
    /// </summary>
    bool IsUITouch = false;
    private void OnTouchStartEffectUI(Gesture gesture)
    {
        Ray ray = InputUICamera.camera.ScreenPointToRay(gesture.position);
        RaycastHit hit;
        IsUITouch = false;
        if (Physics.Raycast(ray, out hit, 7000.0f, GameDefs.ignoreRayMask))
        {
            IsUITouch = true;
            TouchEffectController.HandleInput(hit.collider.transform, InputUICamera.camera.ScreenToWorldPoint(gesture.position));
            return;
        }
    }

    /// <summary>
    /// Relies on gameCameraInit, which the Init methods cache before subscribing this handler.
    /// </summary>
    private void OnTouchStartDungeon(Gesture gesture)
    {
        gameCameraInit.StartTouchCamera();
    }

    private void OnSwipe(Gesture gesture)
    {
        if (IsUITouch) return;
        if (isPinching) return;
        CameraMove(gesture);
    }

    /// <summary>
    /// Pans only after the dungeon has loaded and the camera allows movement. It sets
    /// isSwipeCameraMove before moving so the tap that ends the drag is ignored.
    /// </summary>
    private void CameraMove(Gesture gesture)
    {
        if (GameStage.instance == null)
            return;
        if (!GameStage.instance.IsFinishLoadDungeon)
            return;
        if (!GameCamera.IsControllableMove(true))
            return;

        isSwipeCameraMove = true;

        bool isLimitX;
        bool isLimitY;

        Vector2 position = gameCameraInit.GetMovePosition(gesture.startPosition, gesture.position);
        GameCamera.SetPositionForSwipe(position, out isLimitX, out isLimitY);
        // When both axes hit their limits, the background moves instead of the camera. For
        // example, a delta of (10, 0) with orthoSize 4 shifts the background by 20 on x.
        if (isLimitX == true && isLimitY == true && GameStage.backgroundmgr != null)
        {
            GameStage.backgroundmgr.UpdateLocalPosition(gesture.deltaPosition.x * gameCameraInit.orthoSize * 0.5f, gesture.deltaPosition.y * gameCameraInit.orthoSize * 0.5f);
        }
    }

    /// <summary>
    /// The first touch-up after a pinch only clears isPinching and returns, leaving
    /// isSwipeCameraMove for a later touch-up to clear.
    /// </summary>
    private void OnTouchUp(Gesture gesture)
    {
        if (isPinching)
        {
            isPinching = false;
            return;
        }

        if (isSwipeCameraMove)
        {
            isSwipeCameraMove = false;
        }
    }

    /// <summary>
    /// Resets finger slots 0 and 1 so the pinch's touches do not continue as a new single-finger
    /// gesture.
    /// </summary>
    private void OnPinchEnd(Gesture gesture)
    {
        EasyTouch.ResetTouch(0);
        EasyTouch.ResetTouch(1);
    }

    /// <summary>
    /// Each filter drops the tap: pinching, UI touch, a finished drag, or more than one finger.
    /// IsOneIgnoreTouch additionally consumes exactly one tap after a pinch starts.
    /// </summary>
    private void OnSimpleTouchUp(Gesture gesture)
    {
        if (isPinching)
            return;

        if (IsUITouch)
            return;

        if (isSwipeCameraMove)
            return;

        if (Input.touchCount > 1 || EasyTouch.GetTouchCount() > 1)
            return;

        if (IsOneIgnoreTouch)
        {
            IsOneIgnoreTouch = false;
            return;
        }

        OnActionTouch(gesture);
        return;
    }

    /// <summary>
    /// The return value of DetailCharacterInfo is not used here.
    /// </summary>
    private void OnLongTab(Gesture gesture)
    {
        if (isSwipeCameraMove)
            return;
        if (isPinching)
            return;
        DetailCharacterInfo(gesture);
    }

    /// <summary>
    /// Also arms IsOneIgnoreTouch so one stray tap after the pinch is swallowed.
    /// </summary>
    private void OnPinchStart(Gesture gesture)
    {
        isPinching = true;
        IsOneIgnoreTouch = true;
    }

    /// <summary>
    /// Pinching in zooms by the negative step, and the background receives the same value so it
    /// stays in step with the camera; for example, a deltaPinch of 25 sends -0.05 to both.
    /// </summary>
    private void OnPinchIn(Gesture gesture)
    {
        if (IsUITouch)
            return;

        if (!isPinching)
            return;

        if (!GameCamera.IsControllableZoomInOut())
            return;
        // In Pinch
        float multiplier = (gesture.deltaPinch * mapPinchSpeed);
        GameCamera.ZoomByPinch(-multiplier);
        GameStage.backgroundmgr.CameraZoomUpdate(-multiplier);
    }

    private void OnPinchOut(Gesture gesture)
    {
        if (IsUITouch)
            return;

        if (!isPinching)
            return;

        if (!GameCamera.IsControllableZoomInOut())
            return;

        // Out Pinch
        float multiplier = (gesture.deltaPinch * mapPinchSpeed);
        GameCamera.ZoomByPinch(multiplier);
        GameStage.backgroundmgr.CameraZoomUpdate(multiplier);
    }

    /// <summary>
    /// Repeats the UI raycast at tap time, so a tap that ends over UI does nothing. While the
    /// detail popup is open, tapping a character still in play switches the popup to that character
    /// instead of sending input to the stage.
    /// </summary>
    private void OnActionTouch(Gesture gesture)
    {
        Ray checkRay = InputUICamera.camera.ScreenPointToRay(gesture.position);
        RaycastHit checkHit;
        bool checkInput = Physics.Raycast(checkRay, out checkHit, 7000.0f, GameDefs.ignoreRayMask);

        if (checkInput)
            return;

        GameMapTile pickedGameMapTile = GetPickedGameMapTile(gesture);

        if (pickedGameMapTile == null)
        {
            GameStage.HandleEmptyInput();
            return;
        }

        if (gameGUI.isShowCharacterDetailPopup)
        {
            if (pickedGameMapTile.character == null)
                return;


            if (pickedGameMapTile.character.DropOut == true)
            {
                return;
            }

            gameGUI.ShowCharacterDetailPopup(pickedGameMapTile.character);
        }
        else
        {
            GameStage.HandleInput(pickedGameMapTile);
        }
    }

    /// <summary>
    /// Returns true when the tile holds a character still in play, whether or not the popup was
    /// already showing; an open popup is not replaced. gameGUI is fetched here if no Init method
    /// set it.
    /// </summary>
    private bool DetailCharacterInfo(Gesture gesture)
    {
        Ray checkRay = InputUICamera.camera.ScreenPointToRay(gesture.position);
        RaycastHit checkHit;
        bool checkInput = Physics.Raycast(checkRay, out checkHit, 7000.0f, GameDefs.ignoreRayMask);

        if (checkInput)
            return false;

        GameMapTile pickedGameMapTile = GetPickedGameMapTile(gesture);
        if (pickedGameMapTile == null)
            return false;

        Character character = pickedGameMapTile.character;
        if (character == null)
            return false;

        if (character.DropOut == true)
        {
            return false;
        }

        if (gameGUI == null)
        {
            gameGUI = GUIManager.instance.uiGameGUI;
        }

        if (gameGUI.isShowCharacterDetailPopup == false)
        {
            gameGUI.ShowCharacterDetailPopup(character);
        }

        return true;
    }

    /// <summary>
    /// Tile objects sit one level above the picked transform. Null is returned when nothing is
    /// picked, when there is no parent, or when no GameMapTile is found.
    /// </summary>
    private GameMapTile GetPickedGameMapTile(Gesture gesture)
    {
        Transform pickedTransform = GameCamera.PickTransForm(gesture.position);

        if (pickedTransform == null)
            return null;

        Transform backgroundTransform = pickedTransform.parent;

        if (backgroundTransform == null)
            return null;

        GameMapTile gameMapTile = backgroundTransform.GetComponent<GameMapTile>();

        // When the parent has no GameMapTile, the grandparent is tried instead.
        if (gameMapTile == null)
        {
            // 2014.05.13 월드보스에서 맵이 생성되는 parent 가 다름: 내 Tile 좌표: parent.parent.
            if (backgroundTransform.parent != null)
                gameMapTile = backgroundTransform.parent.GetComponent<GameMapTile>();

            // GameStage가 없으면 GameStage같이 체크할 필요가 없다.
            if (GameStage._instance != null && GameStage.instance.stageType == GameStageType.WorldBoss && backgroundTransform.parent != null && backgroundTransform.parent.parent != null)
                gameMapTile = backgroundTransform.parent.GetComponent<GameMapTile>();
        }

        return gameMapTile;
    }

    /// <summary>
    /// Returns false while any lock is active: a packet lock, an in-app purchase transaction, the
    /// InputBreaker or PurchaseRestoration window, or a tutorial page move.
    /// </summary>
    public bool IsEnableUserInput()
    {
        if (PacketLockManager.isUserInputLock == true)
            return false;

        if (InAppPurchaseManager.instance.IABTransaction)
            return false;

        if (GUIManager.instance != null)
        {
            if (GUIManager.instance.IsOpen(WindowType.InputBreaker))
                return false;

            if (GUIManager.instance.IsOpen(WindowType.PurchaseRestoration))
                return false;
        }

        if (TutorialManager.instance.isMoveUIPage == true)
            return false;

        return true;
    }

    /// <summary>
    /// Only going into pause raises the event; resuming does nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
            return;

        if (OnAppBattlePasue != null)
            OnAppBattlePasue();
    }

    public void RegisterDefaultOnBattlePauseEvent()
    {
        // Assigning null first drops every earlier handler, including ones added by other code
        // through the public event.
        OnAppBattlePasue = null;
        OnAppBattlePasue += OnBattleDefaultPause;
    }

    public void RegisterDefaulOnScenarioBattlePauseEvent()
    {
        RemovePauseEvent();
        OnAppBattlePasue += OnBattleScenarioPause;
    }

    public void RegisterTutorialOnBattlePauseEvent()
    {
        RemovePauseEvent();
        OnAppBattlePasue += OnBattleTutorialPause;
    }

    public void RemovePauseEvent()
    {
        OnAppBattlePasue = null;
    }

    /// <summary>
    /// Skips the message box while the in-game pause window is already open, so the two do not
    /// stack.
    /// </summary>
    void OnBattleTutorialPause()
    {
        if (GUIManager.instance == null)
            return;

        PauseInGameGUI pauseInGameGUI = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;

        if (pauseInGameGUI != null && pauseInGameGUI.isOpened)
            return;

        ShowPauseMessageBox();
    }

    /// <summary>
    /// Acts only after the game has started. With the menu open and no pause window, it shows the
    /// box when popups are pending and otherwise runs the same path as a back press; with the menu
    /// closed it always shows the box.
    /// </summary>
    void OnBattleDefaultPause()
    {
        GameStage gameStage = GameStage.instance;
        GUIManager guiManager = GUIManager.instance;

        if (gameStage == null)
            return;

        if (gameStage.isStartGame == false)
            return;

        if (guiManager.IsOpen(WindowType.MenuButtonGUI))
        {
            PauseInGameGUI pauseInGameGUI = guiManager.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;

            if (pauseInGameGUI != null && pauseInGameGUI.isOpened)
                return;

            if (popupList.Count > 0)
            {
                ShowPauseMessageBox();
            }
            else
            {
                BackButtonProcess();
            }
        }
        else
        {
            ShowPauseMessageBox();
        }
    }

    void OnBattleScenarioPause()
    {
        GameStage gameStage = GameStage.instance;
        GUIManager guiManager = GUIManager.instance;

        if (gameStage == null)
            return;

        ShowPauseMessageBox();
    }

    /// <summary>
    /// The window is created through EventGenerator and then fetched. The message is filled and
    /// shown only when the fetch returns a MessageBoxGUIPauseApp, with a single OK button.
    /// </summary>
    void ShowPauseMessageBox()
    {
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIPauseApp);
        MessageBoxGUIPauseApp messageBoxGUIPauseApp = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIPauseApp) as MessageBoxGUIPauseApp;

        if (messageBoxGUIPauseApp != null)
        {
            MessageBoxData messageBoxData = new MessageBoxData();
            messageBoxData.messageText = StringTableManager.GetString(UIText.CommonPhase);
            messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
            messageBoxGUIPauseApp.Show(messageBoxData);
        }
    }

    /// <summary>
    /// Unlike RemoveInputEvent, this leaves the pause event untouched.
    /// </summary>
    public void RemoveInputEventUser()
    {
        EasyTouch.On_TouchStart -= OnTouchStartDungeon;
        EasyTouch.On_TouchUp -= OnTouchUp;
        EasyTouch.On_SimpleTap -= OnSimpleTouchUpUser;
        EasyTouch.On_PinchEnd -= OnPinchEnd;
        EasyTouch.On_TouchStart2Fingers -= OnPinchStart;
        EasyTouch.On_PinchIn -= OnPinchInUser;
        EasyTouch.On_PinchOut -= OnPinchOutUser;
        EasyTouch.On_Swipe -= OnSwipeUser;
    }

    /// <summary>
    /// Handlers are added without removing them first, so RemoveInputEventUser must run before any
    /// repeat call to keep one subscription per event. This set has no long-tap handler and
    /// registers no pause handler.
    /// </summary>
    public void InitInpuControllerBattleUser()
    {
        if (gameGUI == null)
        {
            gameGUI = GUIManager.instance.uiGameGUI;
        }

        if (gameCameraInit == null)
        {
            gameCameraInit = GameCamera.instance;
        }

        EasyTouch.On_TouchStart += OnTouchStartDungeon;
        EasyTouch.On_TouchUp += OnTouchUp;
        EasyTouch.On_SimpleTap += OnSimpleTouchUpUser;
        EasyTouch.On_PinchEnd += OnPinchEnd;

        EasyTouch.On_TouchStart2Fingers += OnPinchStart;
        EasyTouch.On_Swipe += OnSwipeUser;
        EasyTouch.On_PinchIn += OnPinchInUser;
        EasyTouch.On_PinchOut += OnPinchOutUser;
    }

    /// <summary>
    /// The same as OnPinchIn but without the IsControllableZoomInOut check.
    /// </summary>
    private void OnPinchInUser(Gesture gesture)
    {
        if (IsUITouch)
            return;

        if (!isPinching)
            return;
        // In Pinch
        float multiplier = (gesture.deltaPinch * mapPinchSpeed);
        GameCamera.ZoomByPinch(-multiplier);
        GameStage.backgroundmgr.CameraZoomUpdate(-multiplier);
    }

    private void OnPinchOutUser(Gesture gesture)
    {
        if (IsUITouch) return;
        if (isPinching == false) return;
        // Out Pinch
        float multiplier = (gesture.deltaPinch * mapPinchSpeed);
        GameCamera.ZoomByPinch(multiplier);
        GameStage.backgroundmgr.CameraZoomUpdate(multiplier);
    }

    private void OnSwipeUser(Gesture gesture)
    {
        if (IsUITouch) return;
        if (isPinching) return;
        CameraMoveUser(gesture);
    }

    /// <summary>
    /// Skips the stage-loaded and controllable checks and does not set isSwipeCameraMove, so a drag
    /// in this mode does not block the following tap through that flag.
    /// </summary>
    private void CameraMoveUser(Gesture gesture)
    {
        bool isLimitX;
        bool isLimitY;

        Vector2 position = gameCameraInit.GetMovePosition(gesture.startPosition, gesture.position);
        GameCamera.SetPositionForSwipe(position, out isLimitX, out isLimitY);
        if (isLimitX == true && isLimitY == true && GameStage.backgroundmgr != null)
        {
            GameStage.backgroundmgr.UpdateLocalPosition(gesture.deltaPosition.x * gameCameraInit.orthoSize * 0.5f, gesture.deltaPosition.y * gameCameraInit.orthoSize * 0.5f);
        }
    }

    /// <summary>
    /// Has fewer filters than OnSimpleTouchUp: it ignores isPinching and IsOneIgnoreTouch and
    /// checks only Input.touchCount.
    /// </summary>
    private void OnSimpleTouchUpUser(Gesture gesture)
    {
        if (IsUITouch) return;
        if (isSwipeCameraMove) return;
        if (Input.touchCount > 1) return;

        OnActionTouchUser(gesture);
        return;
    }

    /// <summary>
    /// A tile-spawn event gets the tapped tile first; when UpdateTouchTileSpawnEvent returns true,
    /// the stage never sees the tap.
    /// </summary>
    private void OnActionTouchUser(Gesture gesture)
    {
        Ray checkRay = InputUICamera.camera.ScreenPointToRay(gesture.position);
        RaycastHit checkHit;
        bool checkInput = Physics.Raycast(checkRay, out checkHit, 7000.0f, GameDefs.ignoreRayMask);

        if (checkInput)
            return;

        GameMapTile pickedGameMapTile = GetPickedGameMapTile(gesture);

        if (pickedGameMapTile == null)
        {
            GameStage.HandleEmptyInput();
            return;
        }

        if (EventGenerator.instance.UpdateTouchTileSpawnEvent(pickedGameMapTile))
            return;

        GameStage.HandleInput(pickedGameMapTile);
    }

    /// <summary>
    /// Set at pinch start and cleared by the first simple tap it swallows.
    /// </summary>
    bool IsOneIgnoreTouch = false;
}

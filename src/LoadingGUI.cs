/*
 * Runs the loading screen between lobby and dungeon in both directions, showing random content and
 * a tip while a percent slider advances. PlayLoadingToGoDungeon starts a load that
 * BeginLoadGameStage then drives: the old stage is torn down, the map is read and GameStage
 * reports progress into the slider. PlayLoadingToLobby instead drives the slider itself in
 * DeleteAndGoLobby. When the slider completes, OnCompletePercent either wakes the new stage or
 * hands control to the dungeon result flow. Both paths end by clearing GUIManager.isLoading and
 * destroying this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingGUI : MonoBehaviour
{
    [SerializeField] TweenSliderWithPercentLabel uiCompletePercent;
    [SerializeField] LoadingCreatureUI uiCreatureUI;
    [SerializeField] LoadingSetEquipmentUI uiSetEquipmentUI;
    [SerializeField] UILabel uiTipDesc;
    [SerializeField] List<GameObject> uiEquipTutorialList;
    
    private string _stageName = string.Empty;
    private bool _isRestore = false;
    /// <summary>
    /// Chooses what OnCompletePercent does: true wakes the loaded stage, false goes to the lobby
    /// with nextType.
    /// </summary>
    private bool isGameStage = false;

    private DungeonResultNextType nextType;

    /// <summary>
    /// Index of the shown equipment tutorial, or -1. ShowLoadingContent sets it and RandomTipDesc
    /// reads it, so content must be chosen before the tip.
    /// </summary>
    private int selectedEquipTutorial = -1;

    #region mono

    void Awake()
    {
        transform.localPosition = GameDefs.PopupPosition;
    }

    void OnEnable()
    {
        GUIManager.instance.CloseWindow(WindowType.RepeatPlayGUI);
        GUIManager.instance.CloseWindow(WindowType.RepeatPlayRewardGUI);

        GUIManager.instance.OpenWindow(WindowType.Blind);

        UtilFunc.SetBlurPlane(false);
    }

    void OnDisable()
    {
        // The blind opened in OnEnable is closed here only when the game is in the dungeon scene.
        if (GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
        {
            GUIManager.instance.CloseWindow(WindowType.Blind);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        if (uiCompletePercent != null)
        {
            uiCompletePercent.OnCompleteEvent -= OnCompletePercent;
        }
    }

    #endregion

    #region Game Start

    public void PlayLoadingToGoDungeon(string dungeonName, bool isRestore)
    {
        GameRule.instance.SetScreenSleepTimeOut(-1, false); // 캐릭터카드 뽑기 등 power save가 필요한 경우가 있어 즉시 셋팅한다. WaitGUI에서 자동 타이머 딜레이가 있는데, 특정 CG등에서 동작중일때는 별도로 꺼줄 필요가 있다.
        
        if (MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null)
        {
            MessageBoxManager.instance.toastMessageBox.CloseWindow();
        }

        GUIManager.instance.isLoading = true;
        isGameStage = true;

        this._stageName = dungeonName;
        this._isRestore = isRestore;

        // The slider starts at zero before the completion handler is attached; GameStage progress
        // moves it on from here.
        uiCompletePercent.AddCount(0);
        ShowLoadingContent();
        uiCompletePercent.OnCompleteEvent += OnCompletePercent;
        AnimationUtil.PlayTween(uiCompletePercent.gameObject, true, 0);

        RandomTipDesc();

        gameObject.SetActive(true);
    }

    private void ShowLoadingContent()
    {
        selectedEquipTutorial = -1;
        // There are three kinds of content: 0 is the creature panel, 1 the set equipment panel and
        // 2 one equipment tutorial object. Everything is hidden first so only the chosen one
        // shows.
        int contentType = UtilFunc.RandomRange(0, 2);
        
        uiCreatureUI.gameObject.SetActive(false);
        uiSetEquipmentUI.gameObject.SetActive(false);

        if (uiEquipTutorialList != null)
        {
            for (int i = 0; i < uiEquipTutorialList.Count; i++)
                uiEquipTutorialList[i].SetActive(false);
        }
        else
        {
            // Without a tutorial list, only the first two kinds are drawn.
            contentType = UtilFunc.RandomRange(0, 1) == 0 ? 0 : 1;
        }     

        if (contentType == 0)
        {
            uiCreatureUI.UpdateDisplay();
            uiCreatureUI.gameObject.SetActive(true);
        }
        else if (contentType == 1)
        {
            uiSetEquipmentUI.UpdateDisplay();
            uiSetEquipmentUI.gameObject.SetActive(true);
        }
        else if (contentType == 2)
        {
            // A random tutorial entry is shown and its index kept for the matching tip.
            selectedEquipTutorial = UtilFunc.RandomRange(0, uiEquipTutorialList.Count - 1);
            uiEquipTutorialList[selectedEquipTutorial].SetActive(true);
        }
    }

    // game stage에서 Choose하면, 가방 안쪽만 꾸미고, 캐릭터 및 이펙트 로딩까지하기때문에 복잡하여 선처리가 필요하기 때문에 사용하기 시작함
    public void BeginLoadGameStage()
    {
		StartCoroutine(IELoadGameStage());
    }

    private IEnumerator IELoadGameStage()
    {
		yield return null;
		yield return null; // 이렇게 하지 않으면 멈춤 현상이 발생할 수 있어 2회 yield

        // stage
        if (GameStage.instance != null)
        {
            // The old stage is deactivated and its running iTween and HOTween tweens stopped
            // before it is destroyed. An ongoing game is ended through GameGUI first.
            GameStage.instance.gameObject.SetActive(false);
            iTween.Stop();
            Holoville.HOTween.HOTween.Kill(GameApp.instance.transform);
            
            GUIManager.instance.DisposeGameEventGUI();

            if (GameStage.instance.isStartGame)
            {
                GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
                gameGUI.EndGame();
            }
            GameStage.DestroyStage();
            // The battle's windows go with the stage, as on the way out of the dungeon: the next stage makes them anew.
            GUIManager.instance.ChangeSceneWindows(GameSceneType.Lobby);
        }


        // play

        DungeonMissionType stageSubjet = (DungeonMissionType)DungeonManager.instance.curMissionNo;

        LoadGameMap gameMapLoader = new LoadGameMap();
        // If the map binary fails to load, no progress handler is attached and LoadGameStage is
        // not called.
        if (gameMapLoader.LoadGameMapToReadBinary(_stageName, stageSubjet, false, true))
        {
            GameConfig.instance.InitAutoPlay();
            GameStage.instance.name = _stageName;

            // Removing before adding keeps a single subscription even when this runs again.
            GameStage.instance.OnLoadProgressEvent -= this.OnProgressPercent;
            GameStage.instance.OnLoadProgressEvent += this.OnProgressPercent;

            GameStage.instance.LoadGameStage(stageSubjet, _isRestore);
        }

        gameMapLoader = null;
    }

    private void RandomTipDesc()
    {
        if (Global.IsValidValue(selectedEquipTutorial))
        {
            // Tutorial tips sit at consecutive string ids, so tutorial 2 reads id 37013.
            uiTipDesc.text = StringTableManager.GetStringAtValue(37011 + selectedEquipTutorial);
        }
        else
        {
            // Otherwise a dungeon-specific tip is used, falling back to a random tip when the
            // dungeon has none.
            string str = StringTableManager.GetStringTipByDungeonID(DungeonManager.instance.curDungeonId);
            if (string.IsNullOrEmpty(str))
            {
                str = StringTableManager.GetStringTipByRandom();
            }
            uiTipDesc.text = str;
        }
    }

    private void OnProgressPercent(float percent)
    {
        uiCompletePercent.AddCount(percent);
    }

    private IEnumerator CoAwakeGameStage()
    {
        yield return new WaitForSeconds(0.5f);

        // Detached so later stage progress no longer reaches a slider that is about to be
        // destroyed.
        GameStage.instance.OnLoadProgressEvent -= this.OnProgressPercent;

        GameStage.instance.AwakeGameStage(_isRestore);

        yield return new WaitForSeconds(0.1f);

        GUIManager.instance.isLoading = false;

        UtilFunc.Destroy(gameObject);
    }

    #endregion

    #region Lobby

    public void PlayLoadingToLobby(DungeonResultNextType type)
    {
        if (MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null)
        {
            MessageBoxManager.instance.toastMessageBox.CloseWindow();
        }

        GUIManager.instance.isLoading = true;
        isGameStage = false;

        nextType = type;

        ShowLoadingContent();
        RandomTipDesc();

        // The lobby path starts at 0.1, and DeleteAndGoLobby steps it to 0.3, 0.6, 0.8 and 1.
        // Reaching 1 lets OnCompletePercent call GoLobby.
        uiCompletePercent.AddCount(0.1f);
        gameObject.SetActive(true);
        uiCompletePercent.OnCompleteEvent += OnCompletePercent;
        StartCoroutine(DeleteAndGoLobby());

        GUIManager.instance.OpenWindow(WindowType.Blind); // StageRush 할때 STARTGame에서 로딩으로 들어왔는데, 보상창이 보이는 문제를 해결
    }

    private IEnumerator DeleteAndGoLobby()
    {
        GUIManager.instance.touchEffectManager.RemoveAllEffect();

        // The game over and result windows are destroyed first, a frame before the stage itself.
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GameOver);
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonResult);

        yield return null;

        // stage        
        GameStage.DestroyStage();

        yield return null;
        OnProgressPercent(0.3f);
        yield return new WaitForSeconds(0.1f);       


        // lobby

        EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);

        yield return null;
        OnProgressPercent(0.6f);
        yield return new WaitForSeconds(0.1f);
        

        OnProgressPercent(0.8f);
        yield return new WaitForSeconds(0.1f);

		UtilFunc.ClearCache(true, true);
        yield return null;

        OnProgressPercent(1);
        yield return null;
    }

    private void GoLobby()
    {
        // Passes the stored nextType to the dungeon result flow and resets the loading and content
        // alarm flags before this screen is destroyed.
        GUIManager.instance.dungeonGUIManager.NextDungeonResult(nextType);
        GUIManager.instance.isLoading = false;
        GUIManager.instance.isContentAlram = false;

        UtilFunc.Destroy(gameObject);
    }

    #endregion

    private void OnCompletePercent()
    {
        // Only a completion whose target is 1.0 or more acts; a completion with a lower target is
        // ignored.
        if (uiCompletePercent.to >= 1.0f)
        {
            if(isGameStage)
            {
                StartCoroutine(CoAwakeGameStage());
            }
            else
            {
                GoLobby();
            }
        }
    }
}

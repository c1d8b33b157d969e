/*
 * Shows the world boss defeat screen and listens to world boss events from EventGenerator while
 * enabled. UpdateDisplay hides the emblem, activates the object, marks the animation complete at
 * once and plays the emblem tween. If a WorldBossInfoNotAvailableEvent arrives, it creates a
 * loading GUI from the WidgetGUIPrefabs window and sends the player to the world lobby.
 */
using UnityEngine;

public class WorldBossGameOverLoseGUI : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private GameObject	uiEmbelm;
#pragma warning restore 649

	[HideInInspector] public bool		isAniComplete = false;

	//====================================================================================
	void Awake()
	{
	}
	//------------------------------------------------------------------------------------
	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so only an active screen reacts to
		// world boss events.
		EventGenerator.instance.OnUpdateWorldBoss += OnWorldbossResultError;
	}
	//------------------------------------------------------------------------------------
	void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnWorldbossResultError;
	}
	//------------------------------------------------------------------------------------
	void Start()
	{
	}
	//------------------------------------------------------------------------------------
	void OnDestroy()
	{
	}

	//====================================================================================
	public void UpdateDisplay()
	{
        uiEmbelm.gameObject.SetActive(false);
        gameObject.SetActive(true);
		isAniComplete = true;

        AnimationUtil.PlayTweenWithChild(uiEmbelm, true);
    }

	//------------------------------------------------------------------------------------
	private void OnWorldbossResultError(WorldBossEvent reciveEvt)
	{
		// Every other world boss event is ignored.
		if( reciveEvt == WorldBossEvent.WorldBossInfoNotAvailableEvent ) {
			OnEnforceMoveToWorldbossLobby();
		}
	}

	//------------------------------------------------------------------------------------
	// 종료는 하지 않는다. 월드보스 정보가 없어서 월드 로비로 넘어감.
	private void OnEnforceMoveToWorldbossLobby()
	{
		// The loading GUI is instantiated from the prefab held by the WidgetGUIPrefabs window and
		// attached under GUIManager's uiAnchor, with the prefab's transform passed to
		// SetTransform.
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LoadingGUI loadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);

		loadingGUI.PlayLoadingToLobby(DungeonResultNextType.ToWorldLobby);
	}
}

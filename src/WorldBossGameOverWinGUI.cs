/*
 * Shows the world boss victory screen and reacts to world boss events while enabled. UpdateDisplay
 * activates the object, hides the emblem, forces the fire tweener to its end state, creates the
 * firecracker effect once and plays the emblem tween. Creating the effect is what raises
 * isAniComplete. A WorldBossInfoNotAvailableEvent sends the player to the world lobby through a
 * newly created loading GUI, as the defeat screen does.
 */
using UnityEngine;

public class WorldBossGameOverWinGUI : MonoBehaviour
{
	public delegate void OnAllCompleteHandler();
	public event OnAllCompleteHandler OnAllCompleteEvent;

#pragma warning disable 649
	[SerializeField] private GameObject uiEmbelm;
	[SerializeField] private UITweener uiFireTweener;
#pragma warning restore 649

	[HideInInspector] public bool	isAniComplete = false;

	private GameObject		effectFireCracker;

	//====================================================================================
	void Awake()
	{
	}
	//------------------------------------------------------------------------------------
	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a hidden screen does not react to world boss
		// events.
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
		if (effectFireCracker != null)
		{
			GameObject.Destroy(effectFireCracker.gameObject);
		}
	}
	//------------------------------------------------------------------------------------
	public void UpdateDisplay()
	{
        gameObject.SetActive(true);
        uiEmbelm.SetActive(false);

		// 애니 완료후 초기화를 과정을 거치지 않은 경우 초기화 시켜준다.
        AnimationUtil.FinishAllTween(uiFireTweener.gameObject);

		// Runs before the emblem tween, so isAniComplete does not wait for it.
		OnAniEffectFire();
        AnimationUtil.PlayTweenWithChild(uiEmbelm, true);
	}
	//------------------------------------------------------------------------------------
	private void OnAniEffectFire()
	{
		// On later calls the existing effect is kept and isAniComplete stays as it was. If
		// creation fails, the flag is not set.
		if (effectFireCracker != null)
			return;

		effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true);

		if (effectFireCracker == null)
			return;

		var scaleEffect = effectFireCracker.transform;
		// Reparented under this window at the local origin so the effect follows it.
		scaleEffect.parent = this.transform;
		scaleEffect.localScale = new Vector3(36f, 36f, 36f);
		scaleEffect.localPosition = Vector3.zero;

		OnAniComplete();
	}
	//------------------------------------------------------------------------------------
	public void OnAniComplete()
	{
		isAniComplete = true;
	}
	//------------------------------------------------------------------------------------
	private void OnWorldbossResultError(WorldBossEvent reciveEvt)
	{
		if( reciveEvt == WorldBossEvent.WorldBossInfoNotAvailableEvent ) {
			OnEnforceMoveToWorldbossLobby();
		}
	}

	//------------------------------------------------------------------------------------
	private void OnEnforceMoveToWorldbossLobby()
	{
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// The loading GUI is built from the WidgetGUIPrefabs window's prefab and attached under
		// GUIManager's uiAnchor.
		LoadingGUI loadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);
		loadingGUI.PlayLoadingToLobby(DungeonResultNextType.ToWorldLobby);
	}

}

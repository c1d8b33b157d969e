/*
 * Shows the ticket dungeon victory screen. UpdateDisplay activates the object, hides the emblem,
 * forces the fire and last tweeners to their end state, creates the firecracker effect once and
 * plays the emblem's tween chain. The effect is kept in a field and destroyed in OnDestroy.
 */
using UnityEngine;

public class TicketDungeonGameOverWinGUI : MonoBehaviour
{
	public delegate void OnAllCompleteHandler();
	public event OnAllCompleteHandler OnAllCompleteEvent;

#pragma warning disable 649
	[SerializeField] private GameObject uiEmbelm;
	[SerializeField] private UITweener uiFireTweener;
	[SerializeField] private UITweener uiLastTweener;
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
	}
	//------------------------------------------------------------------------------------
	void OnDisable()
	{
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
        AnimationUtil.FinishAllTween(uiLastTweener.gameObject);
		
        // Called before the emblem tween starts, so isAniComplete is raised without waiting for
        // it.
        OnAniEffectFire();
        AnimationUtil.PlayTweenWithChild(uiEmbelm, true);
	}
	//------------------------------------------------------------------------------------
	private void OnAniEffectFire()
	{
		// A later call finds the effect already present and returns before OnAniComplete, so
		// isAniComplete stays as it was. If the effect cannot be created, isAniComplete is not
		// set.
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
}

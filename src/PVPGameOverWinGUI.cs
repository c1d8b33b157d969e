/*
 * Shows the PvP victory screen. UpdateDisplay activates the object, hides the emblem, hooks the
 * last tweener's completion and starts the emblem's tween chain. When that tweener finishes,
 * OnEmblemAniCompleted unhooks itself, spawns the firecracker effect if none exists yet, and
 * raises isAniComplete for whoever polls it. The effect is kept in a field so OnDestroy can remove
 * it.
 */
using UnityEngine;

public class PVPGameOverWinGUI : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private GameObject			uiEmblem;

	[SerializeField] private UITweener				uiLastTweener;
#pragma warning restore 649

	private GameObject							effectFireCracker;

	[HideInInspector] public bool				isAniComplete = false;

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
			GameObject.Destroy(effectFireCracker);
	}
    //------------------------------------------------------------------------------------
    public void UpdateDisplay()
    {
        gameObject.SetActive(true);

        uiEmblem.SetActive(false);

        // Hooked before the tween starts so its completion is not missed; OnEmblemAniCompleted
        // removes this subscription again when it runs.
        uiLastTweener.OnCompleteEvent += OnEmblemAniCompleted;
        AnimationUtil.PlayTweenWithChild(uiEmblem, true);
    }
    
    //====================================================================================
    private void OnEmblemAniCompleted()
    {
        uiLastTweener.OnCompleteEvent -= OnEmblemAniCompleted;

        if (effectFireCracker == null)
        {
            // The effect is created only once and then reused on later wins. It is reparented
            // under this transform at the local origin so it moves and scales with the window.
            effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true);
            if (effectFireCracker != null)
            {
                var scaleEffect = effectFireCracker.transform;
                scaleEffect.parent = this.transform;
                scaleEffect.localScale = new Vector3(36f, 36f, 36f);
                scaleEffect.localPosition = Vector3.zero;
            }
        }

        // Runs even when the effect could not be created, so isAniComplete never waits on the
        // effect.
        OnAllAniCompleted();
    }

    //------------------------------------------------------------------------------------
    private void OnAllAniCompleted()
    {
        isAniComplete = true;
    }    
}

/*
 * Shows the infinity-mode victory screen. UpdateDisplay activates the panel, finishes leftover
 * fire and last tweens, creates the fireworks effect once, marks the animation complete and
 * replays the emblem tweens. The effect is parented to this panel and destroyed in OnDestroy.
 */
using UnityEngine;
using AssetInfo;

public class InfinityGameOverWinGUI : MonoBehaviour
{
    public delegate void OnAllCompleteHandler();
    public event OnAllCompleteHandler OnAllCompleteEvent;

    [SerializeField] GameObject uiEmbelm;
    [SerializeField] UITweener uiFireTweener;
    [SerializeField] UITweener uiLastTweener;

    [HideInInspector]
    public bool isAniComplete = false;

    GameObject effectFireCracker;

    #region UNITY Function
    void Awake()
    {

    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
    }
    
    void Start()
    {

    }

    void OnDestroy()
    {
        if (effectFireCracker != null)
            Destroy(effectFireCracker.gameObject);
    }
    #endregion

    #region ETC Function
    public void UpdateDisplay()
    {
        gameObject.SetActive(true);

        uiEmbelm.SetActive(false);

        AnimationUtil.FinishAllTween(uiFireTweener.gameObject);

        AnimationUtil.FinishAllTween(uiLastTweener.gameObject);

        OnAniEffectFire();

		AnimationUtil.PlayTweenWithChild(uiEmbelm, true, 0);
    }

    void OnAniEffectFire()
    {
        if (effectFireCracker != null)
            return;

        effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true, true);

        if (effectFireCracker != null)
        {
            Transform effect_transform = effectFireCracker.transform;
            effect_transform.parent = transform;
            effect_transform.localScale = new Vector3(36f, 36f, 36f);
            effect_transform.localPosition = Vector3.zero;
        }

        // Reached only when a new effect was requested, so isAniComplete becomes true even if
        // PlayUIEffect returned null. If the effect already exists, the method returns earlier and
        // the flag keeps its earlier value.
        OnAniComplete();
    }

    public void OnAniComplete()
    {
        isAniComplete = true;
    }
    #endregion

}

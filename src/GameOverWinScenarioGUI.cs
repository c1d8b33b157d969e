/*
 * Shows the scenario victory screen in two stages. UpdateDisplay hides the score group and emblem
 * and plays the emblem tweens. When the last tweener completes, ShowScore creates the fireworks
 * once, shows the score group and sets isAniComplete.
 */
using UnityEngine;
using AssetInfo;

public class GameOverWinScenarioGUI : MonoBehaviour
{
    [SerializeField] GameObject uiEmbelm;
    [SerializeField] GameObject uiScoreGroup;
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

        // Reset on each call, so callers wait for ShowScore again after every replay.
        isAniComplete = false;
        uiScoreGroup.SetActive(false);
        uiEmbelm.SetActive(false);

        // Added on each call and removed inside ShowScore, so the handler runs once per
        // UpdateDisplay.
        uiLastTweener.OnCompleteEvent += ShowScore;

        AnimationUtil.PlayTweenWithChild(uiEmbelm, true, 0);
    }

    void ShowScore()
    {
        if (effectFireCracker == null)
        {
            effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true, true);
            if (effectFireCracker != null)
            {
                Transform effect_transform = effectFireCracker.transform;
                effect_transform.parent = transform;
                effect_transform.localScale = new Vector3(36f, 36f, 36f);
                effect_transform.localPosition = Vector3.zero;
            }
        }
        uiLastTweener.OnCompleteEvent -= ShowScore;
        uiScoreGroup.SetActive(true);

        OnAniComplete();
    }
    public void OnAniComplete()
    {
        isAniComplete = true;
    }
    #endregion

}

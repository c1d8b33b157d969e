/*
 * Shows the standard victory screen with a score grade. UpdateDisplay hides the score group and
 * emblem, forces any running fire and last tweens to their end, creates the fireworks and grade
 * effects once each, and replays the emblem tweens. Half a second later the ShowGrade coroutine
 * shows the score group, sets the grade sprite from ScoreManager's current grade, plays the grade
 * sound and raises OnAllCompleteEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetInfo;

public class GameOverWinGUI : MonoBehaviour
{
    public delegate void OnAllCompleteHandler();
    /// <summary>
    /// Raised only at the end of ShowGrade, after the grade sprite is set.
    /// </summary>
    public event OnAllCompleteHandler OnAllCompleteEvent;

    [SerializeField] UISprite uiGrade;
    [SerializeField] GameObject uiEmbelm;
    [SerializeField] GameObject uiScoreGroup;
    [SerializeField] UITweener uiFireTweener;
    [SerializeField] UITweener uiLastTweener;

    GameObject effectFireCracker;
    GameObject effectGrade;

    #region UNITY Function
    void Awake()
    {

    }

    void OnEnable()
    {
        // Runs on every enable, including the activation done by UpdateDisplay when the panel was
        // inactive.
        EventGenerator.instance.RepeatPlay(RepeatPlayEvent.DisableControlButton);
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

        if (effectGrade != null)
            Destroy(effectGrade);
    }
    #endregion

    #region ETC Function
    public void UpdateDisplay()
    {
        gameObject.SetActive(true);

        uiScoreGroup.SetActive(false);
        uiEmbelm.SetActive(false);

        // Leftover fire and last tweens are finished first, so a repeat UpdateDisplay does not
        // start while an earlier run is mid-animation.
        if (uiFireTweener != null)
            AnimationUtil.FinishAllTween(uiFireTweener.gameObject);

        if (uiLastTweener != null)
            AnimationUtil.FinishAllTween(uiLastTweener.gameObject);
 
        OnAniEffectFire();
        ShowGradeEffect();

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
    }

    void ShowGradeEffect()
    {
        if (effectGrade == null)
        {
            effectGrade = EffectManager.PlayUIEffect(EffectId.GameOverWinGradeEffect, gameObject, true, true);
            if (effectGrade != null)
            {
                Transform effect_transform = effectGrade.transform;
                effect_transform.parent = transform;
                effect_transform.localScale = new Vector3(6f, 6f, 6f);
                // The grade effect is placed at the grade sprite's world position, not at the
                // panel centre.
                effect_transform.position = uiGrade.transform.position;
            }
        }

        // Started by name. Each call starts another instance, and each instance shows the grade
        // and raises the event again.
        StartCoroutine("ShowGrade");
    }

    IEnumerator ShowGrade()
    {
        yield return new WaitForSeconds(0.5f);

        uiScoreGroup.SetActive(true);

        ScoreGradeType grade = ScoreManager.instance.curGrade;
        uiGrade.spriteName = SpriteManager.GetScoreGradeSprite(grade);

        SoundManager.PlaySFX(UISoundType.GameOverGrade, uiGrade.gameObject);

        if (OnAllCompleteEvent != null)
            OnAllCompleteEvent();
    }


    #endregion

}

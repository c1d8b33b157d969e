/*
 * Shows the guild raid victory screen and, while enabled, reacts to guild raid events.
 * UpdateDisplay hides the score group and emblem, finishes leftover fire and last tweens, creates
 * the fireworks and grade effects once each, and replays the emblem. ShowGrade shows the score
 * half a second later and maps the raid's current point total to a grade sprite and a plus sprite.
 * A guild raid event raised while the panel is enabled shows an alarm whose response loads back to
 * the guild menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetInfo;

public class GuildRaidGameOverWinGUI : MonoBehaviour
{
    [SerializeField] UISprite uiGrade;
    [SerializeField] UISprite uiGradePlus;
    [SerializeField] GameObject uiEmbelm;
    [SerializeField] GameObject uiScoreGroup;
    [SerializeField] UITweener uiFireTweener;
    [SerializeField] UITweener uiLastTweener;

    [HideInInspector]
    public bool isAniComplete = false;

    GameObject effectFireCracker;
    GameObject effectGrade;

    #region UNITY Function
    void Awake()
    {

    }

    void OnEnable()
    {
        // Subscribed only while enabled. OnDisable removes the handler and checks for a null
        // instance first.
        EventGenerator.instance.OnUpdateGuildRaidEvent += OnUpdateGuildRaidEvent;
    }

    void OnDisable()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnUpdateGuildRaidEvent -= OnUpdateGuildRaidEvent;
        }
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

        // Both tweeners are used here without null checks, so both must be assigned.
        AnimationUtil.FinishAllTween(uiFireTweener.gameObject);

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
                effect_transform.position = uiGrade.transform.position;
            }
        }

        StartCoroutine("ShowGrade");
    }

    IEnumerator ShowGrade()
    {
        yield return new WaitForSeconds(0.5f);

        uiScoreGroup.SetActive(true);

        // The grade is read from the raid score when the coroutine resumes. That point total is
        // turned into a grade by GuildRaidRewardManager, and that one grade picks both the main
        // sprite and the plus sprite.
        int score = BattleManager.instance.raidScoreManager.currentPoint;
        GuildRaidScoreGradeType gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);
        uiGrade.spriteName = SpriteManager.GetSpriteAsGuildRaidScoreGrade(gradeType);
        uiGradePlus.spriteName = SpriteManager.GetSpriteAsGuildRaideScoreGradePlus(gradeType);

        SoundManager.PlaySFX(UISoundType.GameOverGrade, uiGrade.gameObject);
    }

    /// <summary>
    /// 이벤트 업데이트
    /// </summary>
    /// <param name="eventType"></param>
    void OnUpdateGuildRaidEvent(GuildRaidEventType eventType)
    {
        // Only WrongDay and WhildCheckTime choose a message text, but the alarm is raised for
        // every event type with whatever text was chosen.
        string str = string.Empty;
        if (eventType == GuildRaidEventType.WrongDay)
        {
            str = StringTableManager.GetString(ClientMessage.GuildRaidWrongDay);
        }
        else if (eventType == GuildRaidEventType.WhildCheckTime)
        {
            str = StringTableManager.GetString(ErrorCodes.ERROR_GUILD_CHECK_TIME);
        }

        AlarmManager.instance.AlarmClientMessage(str, OnReturnGuildRaidLobbyMessage, false);
    }

    /// <summary>
    /// 로비로 돌아가는 메세지 응답 처리
    /// </summary>
    /// <param name="resultdata"></param>
    void OnReturnGuildRaidLobbyMessage(MessageBoxResult resultdata)
    {
        // Ignores the box result. It instantiates the loading widget from the widget prefab
        // window, places it under the UI anchor with the prefab's transform values, and starts
        // loading back to the guild menu.
        WidgetGUIPrefabs WidgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        LoadingGUI loadingGUI = Instantiate(WidgetPrefab.loadingGUI) as LoadingGUI;
        UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, WidgetPrefab.loadingGUI.transform);
        loadingGUI.PlayLoadingToLobby(DungeonResultNextType.GuildRaidToGuildMenu);
    }

    #endregion

}

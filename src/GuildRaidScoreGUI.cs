/*
 * Displays the guild raid score during battle as a counting score, a high-score counter, a row of
 * grade gauge sprites and guild member icons placed on the gauge at their own scores. Everything
 * is driven by OnUpdateGuildRaidScore. The None type builds the icons and sets the values without
 * animation, and AddScore animates. UpdateScore fills the gauge up to the grade of the score,
 * plays effects for grades crossed in that update, and hides member icons the score has passed.
 * The first time the score passes the high score, a one-shot callback on the score counter starts
 * the high counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildRaidScoreGUI : ScoreGUI
{
    // const
    private const int smallGradeGap = 1;
    /// <summary>
    /// Pixel gaps used in CreateMemberIcon's x position: one gap per grade cell, plus a bigger gap
    /// after each group of three grades.
    /// </summary>
    private const int bigGradeGap = 2;


    /// <summary>
    /// The numeric values are used as tween group IDs for AnimationUtil. OverHighScore is 10, so
    /// the following members run from 11 to 16.
    /// </summary>
    private enum GuildRaidScoreDirectType
    {
        None = 0,
        OverHighScore = 10,
        OverGradeMinor,
        OverGradeB,
        OverGradeA,
        OverGradeS,
        OverGradeSS,
        PassMember,
    }


    // properties
    [SerializeField] private UILabel uiScoreTitle;
    [SerializeField] private TweenCount uiScore;
    [SerializeField] private TweenCount uiScoreHigh; // score of higher than highscore
    [SerializeField] private GuildRaidScoreCharacterIconElement iconPrefab;
    [SerializeField] private GameObject iconParent;
    /// <summary>
    /// Indexed by (int)GuildRaidScoreGradeType in UpdateScore, so each element is the gauge cell
    /// for one grade.
    /// </summary>
    [SerializeField] private UISprite[] uiScoreSprites = new UISprite[12];

    // fields
    private int firstHighScore;

    /// <summary>
    /// Filled by CreateMemberIcon, filtered by GetWillPassMember, and destroyed in OnDestroy.
    /// </summary>
    private List<GuildRaidScoreCharacterIconElement> memberIcons = new List<GuildRaidScoreCharacterIconElement>();





    // MonoBehaviour Func
    protected override void Awake ()
    {
        // The subscription is made in Awake and removed only in OnDestroy, so score events still
        // reach this object while it is disabled.
        EventGenerator.instance.OnUpdateGuildRaidScore += OnUpdateGuildRaidScore;

        // Onwer creature icon
        if (iconPrefab != null) iconPrefab.gameObject.SetActive(false);

        if (uiScoreTitle != null) uiScoreTitle.text = StringTableManager.GetString(UIText.GuildRiadHighScoreTitle);
        if (uiScore != null)
        {
            // Length of each counting run. OnSpecificCountEvent uses it to work out the high
            // counter's duration.
            uiScore.duration = 1.5f;
            firstHighScore = 0;
        }
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    protected override void Start()
    {
    }

    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnUpdateGuildRaidScore -= OnUpdateGuildRaidScore;
        }

        for (int i = 0; i < memberIcons.Count; i++)
        {
            if (memberIcons[i] != null) UtilFunc.Destroy(memberIcons[i].gameObject);
        }
    }

    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    /// <summary>
    /// With isTween false, both counters snap to the score because value, from and to are all set.
    /// With isTween true, the score goes to AddCount, and isUpdateHigh decides whether the high
    /// counter follows.
    /// </summary>
    public void UpdateScore(int score, bool isTween = false, bool isUpdateHigh = false)
    {
        if (uiScore != null)
        {
            if (isTween)
            {
                uiScore.AddCount(score);

                if (isUpdateHigh)
                {
                    uiScoreHigh.AddCount(score);
                }
            }
            else
            {
                uiScore.value = score;
                uiScore.from = score;
                uiScore.to = score;

                uiScoreHigh.value = score;
                uiScoreHigh.from = score;
                uiScoreHigh.to = score;
            }
        }

        GuildRaidScoreGradeType gType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);

        // Cells below the grade are full, the grade's own cell is partly filled, and cells above
        // it are empty. For example, if gType is 4, cells 0 to 3 get 1, cell 4 gets the GameRule
        // fill and cells from 5 up get 0.
        for (int i = 0; i < uiScoreSprites.Length; i++)
        {
            if (i <= (int)gType)
            {
                if (i == (int)gType)
                {
                    float prevFill = uiScoreSprites[i].fillAmount;
                    float afterFill = GameRule.instance.GetGuildRaidGradeOfFillmount(gType, score);

                    // The max effect fires only on the animated update that takes the top ss3 cell
                    // from less than full to full.
                    if (isTween && gType == GuildRaidScoreGradeType.ss3 && prevFill < 1f && afterFill >= 1f)
                    {
                        SoundManager.PlaySFX(UISoundType.GuildRaidScoreMax, this.gameObject);
                        StartCoroutine(DirectGradeMinor(this.gameObject, 0.2f, GuildRaidScoreDirectType.OverGradeSS));
                    }

                    uiScoreSprites[i].fillAmount = afterFill;
                }
                else
                {
                    if (isTween)
                    {
                        // A cell that was not yet full before this update is a grade crossed now,
                        // so an effect is played for it.
                        float prevFill = uiScoreSprites[i].fillAmount;

                        if (prevFill < 1f)
                        {
                            // The choice depends on the new grade gType, not on the crossed cell
                            // i. Reaching a1, s1 or ss1 plays the big effect on the whole GUI, and
                            // any other grade plays the minor effect on that cell.
                            GuildRaidScoreDirectType e = GetDirectTypeAsGrade(gType);
                            if (e != GuildRaidScoreDirectType.None)
                            {
                                SoundManager.PlaySFX(UISoundType.GuildRaidScoreBig, this.gameObject);
                                StartCoroutine(DirectGradeMinor(this.gameObject, 0.2f, e));
                            }
                            else
                            {
                                SoundManager.PlaySFX(UISoundType.GuildRaidScoreSamllGrade, this.gameObject);
                                StartCoroutine(DirectGradeMinor(uiScoreSprites[i].gameObject, 0.2f, GuildRaidScoreDirectType.OverGradeMinor));
                            }
                        }
                    }

                    uiScoreSprites[i].fillAmount = 1f;
                }
            }
            else
            {
                uiScoreSprites[i].fillAmount = 0f;
            }
        }

        // Equal scores do not pass a member. Icons animate out only when isTween is true, and
        // otherwise they are hidden at once.
        List<GuildRaidScoreCharacterIconElement> willPassMembers = GetWillPassMember(score);
        for (int i = 0; i < willPassMembers.Count; i++)
        {
            willPassMembers[i].PassByScore(isTween, (int)GuildRaidScoreDirectType.PassMember);
        }
        willPassMembers.Clear();
    }

    /// <summary>
    /// Only the first sub-grade of each letter maps to a big effect. Any other grade returns None,
    /// which makes UpdateScore use the minor cell effect.
    /// </summary>
    private GuildRaidScoreDirectType GetDirectTypeAsGrade(GuildRaidScoreGradeType gradeType)
    {
        if (gradeType == GuildRaidScoreGradeType.a1) return GuildRaidScoreDirectType.OverGradeB;
        if (gradeType == GuildRaidScoreGradeType.s1) return GuildRaidScoreDirectType.OverGradeA;
        if (gradeType == GuildRaidScoreGradeType.ss1) return GuildRaidScoreDirectType.OverGradeS;

        return GuildRaidScoreDirectType.None;
    }

    /// <summary>
    /// Delays the effect so it starts after the fill change, then plays tween group (int)type on go
    /// and its children.
    /// </summary>
    IEnumerator DirectGradeMinor(GameObject go, float waitTime, GuildRaidScoreDirectType type)
    {
        yield return new WaitForSeconds(waitTime);

        AnimationUtil.PlayTweenWithChild(go, true, (int)type);
    }

    // Member func
    private void CreateMemberIcon()
    {
        if (iconPrefab == null) return;

        // The first cell's width is the unit width for every grade cell in the x formula below.
        int smallFillAmount = uiScoreSprites[0].width;
        Vector3 pos = Vector3.zero;
        GuildRaidScoreGradeType gType = GuildRaidScoreGradeType.Max;
        int attendence = GuildRaidRankManager.instance.myGuildAttendence;

        GuildRaidGuildMemberRankInfo memberInfo = null;

        // get own's depth
        int guildRaidScoreDepth = this.gameObject.GetComponent<UIPanel>().depth;

        // Icon depths start above this panel and drop by one for each entry, so earlier ranks draw
        // on top. For example, a panel depth of 10 with 5 attendees gives 16, 15, 14, 13 and 12.
        int rankIconDepth = guildRaidScoreDepth + attendence + 1;

        for (int i = 0; i < attendence; i++)
        {
            int index = i;

            GuildRaidScoreCharacterIconElement newIcon = Instantiate(iconPrefab) as GuildRaidScoreCharacterIconElement;
            UtilFunc.SetTransform(newIcon.gameObject, iconParent.transform, iconPrefab.transform);
            UIPanel panel = newIcon.GetComponent<UIPanel>();
            panel.depth = rankIconDepth - i;

            memberInfo = GuildRaidRankManager.instance.GetGuildMemberRankInfo(index);

            // skip own(player)
            if (memberInfo.friend_idx == LordUserManager.instance.lordData.lordID) continue;


            int score = memberInfo.rank_score;
            gType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);

            float afterFill = GameRule.instance.GetGuildRaidGradeOfFillmount(gType, score);

            // x = width × grade + width × fill + 1 × grade + 2 × (grade / 3). For example, width
            // 40, grade 4 and fill 0.5 give 160 + 20 + 4 + 2 = 186.
            pos.x = smallFillAmount * (int)gType + smallFillAmount * afterFill + smallGradeGap * ((int)gType) + bigGradeGap * ((int)gType / 3);
            newIcon.transform.localPosition = pos;

            newIcon.SetMember(memberInfo.firstCreatureData.iconName, memberInfo.friend_nick, score);

            newIcon.gameObject.SetActive(true);

            // A member with no score is hidden at once without animation, since any score above
            // zero would pass them.
            if (score == 0)
            {
                newIcon.PassByScore(false, (int)GuildRaidScoreDirectType.PassMember);
            }


            memberIcons.Add(newIcon);
        }
    }

    /// <summary>
    /// Returns a new list each call, holding icons not yet passed whose stored score is strictly
    /// below score.
    /// </summary>
    private List<GuildRaidScoreCharacterIconElement> GetWillPassMember(int score)
    {
        List<GuildRaidScoreCharacterIconElement> willPassMembers = new List<GuildRaidScoreCharacterIconElement>();

        for (int i = 0; i < memberIcons.Count; i++)
        {
            if (memberIcons[i].isAlreadyPass) continue;

            if (memberIcons[i].memberScore < score)
            {
                willPassMembers.Add(memberIcons[i]);
            }
        }

        return willPassMembers;
    }





    // event func
    void OnUpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score)
    {
        // score tween animation
        int nowHighScore = BattleManager.instance.raidScoreManager.highScore;

        ////////// 기본 최초 값 세팅
        if (scoreType == GuildRaidScoreGetType.None)
        {
            // The None event is the initial setup: icons are built and values are set without
            // tweening before any AddScore event.
            CreateMemberIcon();

            // 처음 점수도 최초다.
            UpdateScore(score);

            bool isHighScore = false;
            
            // analyze
            if (score > nowHighScore)
            {
                nowHighScore = score;
                isHighScore = true;
            }

            // 점수 수치 세팅
            uiScoreHigh.value =
            uiScoreHigh.from =
            uiScoreHigh.to = nowHighScore;

            // A starting score above the stored high score plays the high-score effect right away.
            if (isHighScore) AnimationUtil.PlayTweenWithChild(this.gameObject, true, (int)GuildRaidScoreDirectType.OverHighScore);
        }
        ////////// 스코어 추가시
        if (scoreType == GuildRaidScoreGetType.AddScore)
        {
            // An added score beyond the high score is handled in one of two ways, depending on
            // whether it has been crossed before in this battle.
            bool isHighScore = false;
            if (score > nowHighScore)
            {
                isHighScore = true;
            }

            // On the first crossing, uiScore is told to signal when its count reaches the old high
            // score. isHighScore is then cleared so the high counter does not add now, and
            // OnSpecificCountEvent adds firstHighScore to it later. Later crossings pass true
            // directly.
            if (isHighScore && !BattleManager.instance.raidScoreManager.IsOverHighScore)
            {
                BattleManager.instance.raidScoreManager.IsOverHighScore = true;

                // 최초 돌파시점을 확인할수 있도록 이벤트를 핸들링한다.
                uiScore.SetSpecificCount(nowHighScore);

                uiScore.OnSpecificCountEvent += OnSpecificCountEvent;
                firstHighScore = score;

                // 이후는 그냥 카운트만.
                isHighScore = false;
            }

            // 스코어 추가 연출
            UpdateScore(score, true, isHighScore);
        }
    }











    // event callback
    void OnSpecificCountEvent()
    {
        // Removing the handler at once makes the callback fire only for the first crossing.
        uiScore.OnSpecificCountEvent -= OnSpecificCountEvent;

        // 점수 수치 처리
        uiScoreHigh.duration = uiScore.duration - uiScore.flowTime; // duration minus flowtime
        // Adds the score saved at the moment of crossing, so the high counter catches up to the
        // main score.
        uiScoreHigh.AddCount(firstHighScore);

        // 처음 넘었을때 연출 처리
        AnimationUtil.PlayTweenWithChild(this.gameObject, true, (int)GuildRaidScoreDirectType.OverHighScore);

        // The sound and the OverHighScore tween play together, when the count actually reaches the
        // old high score rather than when the score event arrived.
        SoundManager.PlaySFX(UISoundType.GuildRaidHighScore, this.gameObject);
    }

}

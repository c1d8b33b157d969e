/*
 * Shows one day cell of the short-term attendance board. SetReward fills the day label, reward
 * icon and reward text, then passes the attended, last-attended and missed flags to SetChecked.
 * SetChecked toggles the attendance stamp, the flag object and the missed-day marker. For attended
 * days it also adjusts tweens and sprite alpha on animationObjects. The popup calls SetReward once
 * per cell, then calls SetChecked again with isToday true on the current day to start its glow and
 * flag animations.
 */
using UnityEngine;

public class ShortTermAttendanceCheckElement : WindowGUI {
    [SerializeField]
    private GameObject checkedDay;
    [SerializeField]
    private UILabel dayCount;
    [SerializeField]
    private UILabel checkDayCount;
    [SerializeField]
    private UILabel rewardText;
    [SerializeField]
    private UISprite rewardIcon;
    [SerializeField]
    public GameObject rootOfEffect;
    [SerializeField]
    private UISprite dayTable;
    [SerializeField]
    private GameObject offObject;

    [SerializeField]
    private GameObject flagCooCooGo;
    /// <summary>
    /// Children whose TweenScale, TweenAlpha and TweenHelper run only while the cell is shown as
    /// today; objects whose name contains Bg_Table also get their alpha set in SetChecked.
    /// </summary>
    [SerializeField]
    private GameObject[] animationObjects;

    private RewardType rewardType;
    private int count;
    private int code;
    private int value;

    private readonly float iconScale = 1.0f;

    /// <summary>
    /// isOffday only drives offObject and is applied whether or not the day is checked. When
    /// isLastMarkCheckDay and isToday are both true, the flag is first reset with its tween off and
    /// then restarted with it on.
    /// </summary>
    public void SetChecked(bool check, bool isLastMarkCheckDay, bool isOffday, bool isToday = false) {
        if (check) {
            // 출석 이미지가 출력될 때 발광 애니메이션 효과를 주기 위해 오브젝트들의 tween관련 컴포넌트 활성화/비활성화 처리
            if (animationObjects != null) {
                for (int i = 0; i < animationObjects.Length; i++) {
                    if (animationObjects[i] == null)
                        continue;

                    TweenScale tweenScale = animationObjects[i].GetComponent<TweenScale>();
                    if (tweenScale != null) {
                        tweenScale.enabled = isToday;
                    }

                    TweenAlpha tweenAlpha = animationObjects[i].GetComponent<TweenAlpha>();
                    if (tweenAlpha != null) {
                        tweenAlpha.enabled = isToday;
                    }

                    TweenHelper tweenHelper = animationObjects[i].GetComponent<TweenHelper>();
                    if (tweenHelper != null) {
                        tweenHelper.enabled = isToday;
                    }

                    UISprite tweenColorSprite = animationObjects[i].GetComponent<UISprite>();
                    if (tweenColorSprite == null)
                        continue;

                    // Alpha cases: the last-marked day hides Bg_Table (0) and leaves other sprites
                    // as they are; an ordinary past day gets Bg_Table at 0.7 and other sprites at
                    // 1; today without a last mark keeps whatever alpha is already set.
                    if (isLastMarkCheckDay) {
                        if (animationObjects[i].name.Contains("Bg_Table")) {
                            tweenColorSprite.alpha = 0;
                        }
                    }
                    else if (isToday == false)
                    {
                        if (animationObjects[i].name.Contains("Bg_Table")) {
                            tweenColorSprite.alpha = 0.7f;
                        }
                        else {
                            tweenColorSprite.alpha = 1;
                        }
                    }
                }// for문 종료
            }

            // 마지막 출석체크날이면
            if (isLastMarkCheckDay) {
                SetLastAttendanceMark(false);
            }

            // 오늘이면
            if (isToday) {
                SetLastAttendanceMark(true);
            }

            this.checkedDay.SetActive(true);
            this.flagCooCooGo.SetActive(true);
            this.offObject.SetActive(isOffday);
        }
        else {
            this.checkedDay.SetActive(false);
            this.flagCooCooGo.SetActive(false);
            this.offObject.SetActive(isOffday);
        }
    }

    /// <summary>
    /// Snaps the flag to the TweenPosition start point before enabling or disabling the tween, so a
    /// restarted tween always plays from the same position; without a TweenPosition nothing
    /// changes.
    /// </summary>
    private void SetLastAttendanceMark(bool isActiveTween) {
        TweenPosition tweenPosition = this.flagCooCooGo.GetComponent<TweenPosition>();
        if (tweenPosition != null) {
            this.flagCooCooGo.transform.localPosition = tweenPosition.from;
            tweenPosition.enabled = isActiveTween;
        }
    }

    /// <summary>
    /// Atlas and sprite are both looked up from the same display name, so the icon shows whichever
    /// sprite the atlas table lists for that name.
    /// </summary>
    private void SetCustomReward(int index, RewardType rewardType, string spriteName) {
        this.rewardIcon.gameObject.SetActive(true);
        this.rewardIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(spriteName, string.Empty);
        this.rewardIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName, string.Empty);
    }

    public void SetReward(int index, int attendanceCheck, RewardType rewardType, int desc, string displayname, int code, int value, bool check, bool isOffday) {
        SetCustomReward(index, rewardType, displayname);
        // Days are shown one-based: index 0 becomes "1" followed by the localized day word, used
        // for both the checked and unchecked labels.
        string day = string.Format("{0}{1}", index + 1, StringTableManager.GetString(UIText.CommonDay));
        this.checkDayCount.text = day;
        this.dayCount.text = day;
        this.rewardText.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(desc));
        if (index == 7) // 마지막 표는 색상변경
        {
            this.dayTable.color = new Color(0.345f, 1, 0.698f);
        }

        // Only the cell whose index equals attendanceCheck is treated as the last-marked day; the
        // popup passes the zero-based index it derives from the check count.
        bool _isLastMarkCheckDay = index == attendanceCheck;
        SetChecked(check, _isLastMarkCheckDay, isOffday);
    }
}

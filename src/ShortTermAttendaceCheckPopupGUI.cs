/*
 * Shows the short-term attendance popup: a grid of two rows by four columns of reward boxes, built
 * from the player's attendance data, with today's box opened by an animation. OpenWindow reads the
 * check list and today's index from the lord user. It then clones the hidden template element for
 * each non-null reward into rootOfElements and sets each box's checked and isShowNow flags.
 * Today's box is stored in selectItem so Start's coroutine can animate it. CloseWindow sets the
 * stored check count to -1 and raises the attendance update and GUI destroy events.
 */
using System.Collections;
using UnityEngine;

public class ShortTermAttendaceCheckPopupGUI : WindowGUI
{
    /// <summary>
    /// These values control the timing and size of the opening animation: the first pause before
    /// the twinkle effect, its particle size, the pause before the box opens, and the scale applied
    /// to the final effect.
    /// </summary>
    [SerializeField]
    private float boxTwinkleStarTime = 1.5f;
    [SerializeField]
    private float boxTwinkleScale = 0.2f;
    
    [SerializeField]
    private float effectExplosionTime = 1.0f;
    [SerializeField]
    private float effectScale = 0.2f;

    [SerializeField]
    private ShortTermAttendanceCheckElement element;

    [SerializeField]
    UnityEngine.GameObject rootOfElements;

    [SerializeField]
    private UIButton uiCloseButton;
    
    [SerializeField]
    private UILabel uiTitle;

    [SerializeField]
    private UILabel uiDescLabel;

    [SerializeField]
    private UILabel uiWarningNoticeLabel;

    [SerializeField]
    private UILabel uiBottomLabel;

    ShortTermAttendanceCheckElement selectItem;
    /// <summary>
    /// Grid layout in local units: the first box sits at x 30, each column steps 245 to the right,
    /// and the second row sits 298.6 below the first.
    /// </summary>
    private readonly float yOffset = 0.0f;
    private readonly float xOffset = 30.0f;

    private readonly float xSpace = 245.0f;
    private readonly float ySpace = 298.6f;

    private readonly int rowsInColumn = 2;
    private readonly int columnsInRow = 4;

    Vector3[] flagPosition = new Vector3[2];

    protected override void Awake()
    {
        // Turns on a TweenScale attached to the window, if there is one, when the window is
        // created.
        TweenScale tweenScale = base.gameObject.GetComponent<TweenScale>();
        if (tweenScale != null)
        {            
            tweenScale.enabled = true;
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
        // 버튼 터치 이벤트 등록.
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCancelButtonPressed;
        }

        // 체크 중이면 애니메이션 효과 보여줌.
        if (selectItem != null)
        {
            // The box animation plays only if OpenWindow has already picked today's box by the
            // time Start runs.
            StartCoroutine(IEAttendanceCheckEffect(selectItem));
        }
    }

    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCancelButtonPressed;
        }
    }

    public override bool OpenWindow()
    {
        LordUser user = LordUserManager.instance.lordUser;
        AttendanceShort attendanceData = user.shortTermAttendaceData;
        // shortTermAttendanceCheckCount counts from 1, so a count of 3 gives itemIndex 2, the
        // third box.
        int itemIndex = user.shortTermAttendanceCheckCount - 1;

        // Missing attendance data closes the window and returns false without building any boxes.
        if (attendanceData == null || attendanceData.check_list == null)
        { // 예외 처리
            this.CloseWindow();
            return false;
        }

        // 현재 보여주는 팝업 번호 리셋.
        string shortAttendPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermattendanceinfo");
        // Writes -1 to the saved short-term attendance entry each time the popup opens.
        ES2.Save<int>( -1, shortAttendPath );

        // 입력 팝업 등록
        InputController.instance.PushPopup(this.OnCancelButtonPressed);

        {
            ShortAttendPopup param = ShortAttendPopupManager.instance.GetDataWithDay(attendanceData.popup_code);
            ShortAttendData[] data = ShortAttendDataManager.instance.GetShortAttendanceData(param);
            
            // The title, description and warning come from the popup record's hexadecimal string
            // ids converted to decimal. The bottom guide uses a fixed UI text id.
            uiTitle.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(param.popupTitle));
            uiDescLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(param.popupDesc));
            uiWarningNoticeLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(param.popupWarning));
            uiBottomLabel.text = StringTableManager.instance.GetDataId((int)UIText.ShorTermAttendanceCheckClientGuide);            

            // The template element stays hidden; only its clones are shown.
            element.gameObject.SetActive(false);

            byte[] checkList = null;
            // One flag per box, 2 rows by 4 columns, so 8 in total.
            bool[] checkBool = new bool[rowsInColumn * columnsInRow];

            checkList = attendanceData.check_list.ToArray();
            
            // Today's box is flagged when itemIndex passes Global.IsValidValue and check_list is
            // longer than itemIndex, or when itemIndex is the first box.
            if (Global.IsValidValue(itemIndex))
            {
                if (checkList.Length > itemIndex || itemIndex == 0)
                {
                    checkBool[itemIndex] = true;
                }
            }

            for (int i = 0; i < checkList.Length; i++)
            {
                // check_list holds day numbers counted from 1. Subtracting 1 as a byte turns a 0
                // into 255, which the bounds test skips along with any day past 8; for example,
                // entries 1 and 3 flag boxes 0 and 2.
                byte index = (byte)(checkList[i] - 1);

                if (index >= checkBool.Length || Global.IsInvalidValue(index))
                    continue;

                checkBool[index] = true;
            }

            for (int i = 0; i < rowsInColumn; i++)
            {
                for (int x = 0; x < columnsInRow; x++)
                {
                    // itemCount is the box's day index, so data needs at least 8 entries; a null
                    // entry leaves an empty place in the grid.
                    int itemCount = x + i * columnsInRow;
                    ShortAttendData item = data[itemCount];

                    if (item == null)
                    {
                        continue;
                    }

                    ShortTermAttendanceCheckElement notice = Instantiate(element) as ShortTermAttendanceCheckElement;
                    notice.gameObject.SetActive(true);
                    UtilFunc.SetTransform(notice.gameObject, rootOfElements.transform, notice.gameObject.transform);

                    // The grid snakes: row 0 runs left to right and row 1 runs right to left. So
                    // day 4 (i 1, x 0) lands at x 30 + 3 × 245 = 765, directly under day 3.
                    if (i == 0)
                    {
                        notice.gameObject.transform.localPosition = new Vector3(xOffset + x * xSpace, yOffset - i * ySpace, 0);
                    }
                    else
                    { //index 2의 배열 x 좌표는 3, 2, 1, 0으로 가야 함.
                        notice.gameObject.transform.localPosition = new Vector3(xOffset + ((columnsInRow - 1) - x) * xSpace, yOffset - i * ySpace, 0);
                    }

                    notice.gameObject.transform.localScale = Vector3.one;

                    bool isShowNow = false;
                    bool isChecked = false;

                    // isShowNow is set only for an unchecked box earlier than today. Today's box
                    // never gets isShowNow; it becomes selectItem for the animation instead.
                    if (checkBool[itemCount] == true)
                        isChecked = true;

                    if (isChecked == false && itemCount < itemIndex) 
                    {
                        isShowNow = true;
                    }

                    if (itemCount == itemIndex)
                    {
                        selectItem = notice;
                        isShowNow = false;
                    }
                    
                    notice.gameObject.name = "Day_" + itemCount;
                    RewardType reward = GetRewardType(item.resourceType);

                    // 타입, 일자
                    notice.SetReward(itemCount,itemIndex, reward, item.name, item.display, item.resourceValue01, item.resourceValue02, isChecked, isShowNow);
                }
            }
        }

        return base.OpenWindow();
    }

    private IEnumerator IEAttendanceCheckEffect(ShortTermAttendanceCheckElement element)
    {
        // Waits boxTwinkleStarTime, plays the small reward effect under the element's effect root
        // and sets every particle system's start size to boxTwinkleScale. After
        // effectExplosionTime it opens the box and plays the attendance effect, scaled by
        // effectScale.
        yield return new WaitForSeconds(boxTwinkleStarTime);

        GameObject effect1 = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);
        effect1.transform.parent = element.rootOfEffect.gameObject.transform;
        effect1.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ParticleSystem[] particleSystems = effect1.GetComponentsInChildren<ParticleSystem>();

        if (particleSystems != null)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                if (particleSystems[i] != null)
                {
                    particleSystems[i].startSize = boxTwinkleScale;
                }
            }
        }

        yield return new WaitForSeconds(effectExplosionTime);

        // 상자를 열어준 다음
        element.SetChecked(true, false, false, true);

        GameObject effect3 = EffectManager.PlayUIEffect(EffectId.ShortTermAttendanceEffect, element.rootOfEffect, true, true);
        if (effect3)
        {
            effect3.transform.parent = element.rootOfEffect.gameObject.transform;
            effect3.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            effect3.transform.localScale *= effectScale;
        }
    }

    public override bool CloseWindow()
    {
        // 입력 팝업 제거
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnCancelButtonPressed);
        }

        bool isClosed = base.CloseWindow();

        // After the window closes, the count is reset to -1, then listeners receive the
        // post-attendance update and the destroy notice for this popup.
        LordUserManager.instance.lordUser.shortTermAttendanceCheckCount = -1;
        EventGenerator.instance.UpdatePostAttendanceEvent();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.ShorTermAttendancePopupGUI);
        return isClosed;
    }

    // 취소 버튼을 눌렀을 때.
    private void OnCancelButtonPressed(GameObject go)
    {
        // Closes through GUIManager by window type rather than by calling CloseWindow on this
        // instance.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShorTermAttendancePopupGUI);
    }

    /// <summary>
    /// Maps the resource type byte from the attendance data to a RewardType. Codes outside the
    /// listed ones, such as 0 or 7, give RewardType.None.
    /// </summary>
    private RewardType GetRewardType (byte btype)
    {
        RewardType reward;

        switch (btype)
        {
            case 1:
                reward = RewardType.RedRuby;
                break;
            case 2:
                reward = RewardType.Gold;
                break;
            case 3:
                reward = RewardType.FriendshipPoint;
                break;
            case 4:
                reward = RewardType.ManaStone;
                break;
            case 5:
                reward = RewardType.Coin;
                break;
            case 6:
                reward = RewardType.Stamina;
                break;
            case 14:
                reward = RewardType.Equipment;
                break;
            case 15:
                reward = RewardType.Monster;
                break;
            case 17:
                reward = RewardType.Item;
                break;
            case 19:
                reward = RewardType.Gacha;
                break;
            default:
                reward = RewardType.None;
                break;
        }

        return reward;
    }
}

/*
 * Builds the short-term attendance popup from the user's short-term attendance data. OpenWindow
 * reads the popup definition and its per-day rewards, fills the fixed texts, works out which cells
 * are attended, and clones the hidden template element into a single row of four cells. The cell
 * for the current day is kept in selectItem, and Start runs a coroutine that plays two effects on
 * it and switches it to its animated today state. CloseWindow removes the back-key handler
 * registered in OpenWindow, resets the user's check count to -1 and raises attendance and destroy
 * events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShortTermDormantAttendancePopupGUI : WindowGUI
{
    #region SerializeField
    [SerializeField]
    private ShortTermAttendanceCheckElement element;
    [SerializeField]
    private GameObject rootOfElements;
    [SerializeField]
    private UIButton uiCloseButton;

    // 고정 텍스트 세팅
    [SerializeField]
    private UILabel uiTitle; // 제목 라벨
    [SerializeField]
    private UILabel uiDescLabel; // 설명 라벨
    [SerializeField]
    private UILabel uiWarningNoticeLabel; // 소멸 안내 라벨
    [SerializeField]
    private UILabel uiBottomLabel; // 하단 안내 라벨
    #endregion
    /// <summary>
    /// Cell for the current day, set by OpenWindow; Start only plays the check effect if this was
    /// assigned before it runs.
    /// </summary>
    private ShortTermAttendanceCheckElement selectItem;

    /// <summary>
    /// Never assigned, so both stay 0 and the first cell sits at the root's origin.
    /// </summary>
    private readonly float xOffset;      // 초기 체크 x위치
    private readonly float yOffset;       // 초기 체크 y위치

    // 칸 보물상자 Twinkle Star 이펙트
    [SerializeField]
    private float boxTwinkleStarTime = 1.5f;    // 체크된 셀(칸)에만 반짝이 이펙트를 주기 위한 대기 시간
    [SerializeField]
    private float boxTwinkleScale = 0.2f;      // 반짝이 이펙트 크기 조절 수치, 이펙트 크기 ratio값으로 사용하면 됨
    // 칸 보물상자 뭉클거리는 이펙트
    [SerializeField]
    private float effectExplosionTime = 1.0f;  // 뭉클거리는 이펙트가 발생되기까지의 대기 시간
    [SerializeField]
    private float effectScale = 0.2f;          // 뭉클거리는 이펙트 크기 비율 수치(칸 보물상자), 이펙트 크기 ratio값으로 사용하면 됨

    /// <summary>
    /// With zero offsets, cell j of the first row is placed at x = j * 245, e.g. the fourth cell (j
    /// = 3) at 735, and row r at y = -r * 298.6.
    /// </summary>
    private readonly float xSpace = 245;   // X위치 간격 계산 값
    private readonly float ySpace = 298.6f;      // 1줄 기준 출석 Y 거리 간격

    /// <summary>
    /// One row of four columns gives four cells, so isMarkCheckedElement has four entries and
    /// attendData must supply at least four items.
    /// </summary>
    private readonly int rowsInColumn = 1; // 출석부 카운팅
    private readonly int columnsInRow = 4; // 출석부 카운팅

    private Vector3[] flagPosition = new Vector3[2];

    protected override void Awake() {
        TweenScale tweenScale = this.gameObject.GetComponent<TweenScale>();
        if (tweenScale != null) {
            tweenScale.enabled = true;
        }
    }

    protected override void OnEnable() {
    }

    protected override void OnDisable() {
    }

    protected override void Start() {
        if (this.uiCloseButton != null) {
            UIEventListener.Get(this.uiCloseButton.gameObject).onClick += OnCancelButtonPressed;
        }

        if (this.selectItem != null) {
            StartCoroutine(IEAttendanceCheckEffect(this.selectItem));
        }
    }

    protected override void OnDestroy() {
        if (this.uiCloseButton != null) {
            UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= OnCancelButtonPressed;
        }
    }

    public override bool OpenWindow() {
        LordUser lordUser = LordUserManager.instance.lordUser;
        AttendanceShort stdAttendance = lordUser.shortTermTargetAttendanceData;
        // Zero-based index of today's cell: a check count of 3 gives index 2.
        int attendCnt = lordUser.shortTermTargetAttendanceCheckCount - 1;

        // Without attendance data or a check list, the popup closes at once and reports that it
        // did not open.
        if (stdAttendance == null || stdAttendance.check_list == null) {
            CloseWindow();
            return false;
        }

        string Filename = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData , "shorttermdormantattendanceinfo");
        string Save_Atten_Left = Filename;

        //실행시 저장파일을 -1 값으로 설정함
        ES2.Save(-1, Save_Atten_Left);

        // Registers the cancel handler on the input controller's popup stack; CloseWindow removes
        // it again.
        InputController.instance.PushPopup(OnCancelButtonPressed, false);

        ShortAttendPopup attendPopupData = ShortAttendPopupManager.instance.GetDataWithDay(stdAttendance.popup_code);
        ShortAttendData[] attendData = ShortAttendDataManager.instance.GetShortAttendanceData(attendPopupData);

        uiTitle.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendPopupData.popupTitle));
        uiDescLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendPopupData.popupDesc));
        uiWarningNoticeLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendPopupData.popupWarning));
        uiBottomLabel.text = StringTableManager.instance.GetDataId(25112);


        // 체크할 element의 inactive상태
        element.gameObject.SetActive(false);

        // 출석 체크된 표시
        byte[] attendedDays = null;
        bool[] isMarkCheckedElement = new bool[this.rowsInColumn * this.columnsInRow];
        attendedDays = stdAttendance.check_list.ToArray();

        // 마지막으로 출석한 날(오늘)
        if (Global.IsValidValue(attendCnt)) {
            // Today's cell is marked when the check list has more entries than its index, or when
            // it is the first cell; e.g. a count of 3 marks index 2 only if check_list holds at
            // least three days.
            if (attendedDays.Length > attendCnt || attendCnt == 0) {
                isMarkCheckedElement[attendCnt] = true;
            }
        }
        // 이전 날 출석체크한 셀 표시
        for (int i = 0; i < attendedDays.Length; i++) {
            // Check list entries are one-based days; the byte cast wraps, so a stored 0 becomes
            // 255 and is skipped by the length test, while day 4 maps to index 3.
            byte count = (byte)(attendedDays[i] - 1);
            if (count >= isMarkCheckedElement.Length || Global.IsInvalidValue(count))
                continue;
            isMarkCheckedElement[count] = true;
        }

        for (int idxRowCount = 0; idxRowCount < this.rowsInColumn; idxRowCount++) {
            for (int j = 0; j < this.columnsInRow; j++) {
                int elementPosIdx = j + idxRowCount * this.columnsInRow;
                ShortAttendData item = attendData[elementPosIdx];

                if (item == null)
                    continue;

                ShortTermAttendanceCheckElement uiElement = Instantiate(this.element) as ShortTermAttendanceCheckElement;
                uiElement.gameObject.SetActive(true);

                UtilFunc.SetTransform(uiElement.gameObject, this.rootOfElements.transform, uiElement.gameObject.transform);

                if (idxRowCount == 0) {
                    uiElement.gameObject.transform.localPosition = new Vector3(this.xOffset + j * xSpace, this.yOffset - idxRowCount * this.ySpace, 0);
                }
                else {
                    // Rows after the first run right to left, so a multi-row board reads as a
                    // continuous zigzag.
                    uiElement.gameObject.transform.localPosition = new Vector3(this.xOffset + (this.columnsInRow - 1 - j) * xSpace, this.yOffset - idxRowCount * this.ySpace);
                }

                uiElement.gameObject.transform.localScale = Vector3.one;

                bool isSelected = false;
                bool isMarkCheckedInCheckElmIt = false;

                if (isMarkCheckedElement[elementPosIdx])
                    isMarkCheckedInCheckElmIt = true;

                // An unmarked cell before today counts as missed and is passed to SetReward as its
                // off-day flag, which shows offObject.
                if (!isMarkCheckedInCheckElmIt)
                {
                    if (elementPosIdx < attendCnt)
                        isSelected = true;
                }

                // Today's cell is never shown as missed; its animated state is applied later by
                // IEAttendanceCheckEffect.
                if (elementPosIdx == attendCnt) {
                    this.selectItem = uiElement;
                    isSelected = false;
                }

                uiElement.gameObject.name = "Day_" + elementPosIdx.ToString();
                RewardType rewardType = GetRewardType(item.resourceType);

                uiElement.SetReward(elementPosIdx, attendCnt, rewardType, item.name, item.display, item.resourceValue01, item.resourceValue02, isMarkCheckedElement[elementPosIdx], isSelected);
            }
        }

        return base.OpenWindow();
    }

    /// <summary>
    /// With the default timings, the twinkle effect appears 1.5 seconds after Start and the stamp
    /// effect 1 second later. SetChecked is then called with isToday true and no last mark, which
    /// enables the cell's tweens and restarts the flag tween.
    /// </summary>
    private IEnumerator IEAttendanceCheckEffect(ShortTermAttendanceCheckElement element) {
        yield return new WaitForSeconds(this.boxTwinkleStarTime);

        // 이펙트 출력 위치 설정 및 이펙트 출력
        GameObject effectObject = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);
        effectObject.transform.parent = element.rootOfEffect.gameObject.transform;
        effectObject.transform.localPosition = new Vector3(0, 0, 0);

        // Particle start size is set to boxTwinkleScale as an absolute value, not multiplied, for
        // every particle system under the effect.
        ParticleSystem[] particleSystems = effectObject.GetComponentsInChildren<ParticleSystem>();
        if (particleSystems != null) {
            for (int i = 0; i < particleSystems.Length; i++) {
                if (particleSystems[i] != null) {
                    particleSystems[i].startSize = this.boxTwinkleScale;
                }
            }
        }

        // 뭉클거리는 연기 이펙트만 재생
        yield return new WaitForSeconds(this.effectExplosionTime);
        element.SetChecked(true, false, false, true);
        effectObject = EffectManager.PlayUIEffect(EffectId.ShortTermAttendanceEffect, element.rootOfEffect, true, true);
        if (effectObject != null) {
            effectObject.transform.parent = element.rootOfEffect.gameObject.transform;
            effectObject.transform.localPosition = new Vector3(0, 0, 0);
            // Unlike the first effect, this one is scaled as a whole by multiplying its existing
            // local scale.
            effectObject.transform.localScale *= this.effectScale;
        }
    }

    public override bool CloseWindow() {
        if (InputController.instance != null) {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }

        // The check count is reset only after the base window has closed, and the event generator
        // is then told to refresh attendance and to drop this window.
        bool closed = base.CloseWindow();

        LordUserManager.instance.lordUser.shortTermTargetAttendanceCheckCount = -1;
        EventGenerator.instance.UpdatePostAttendanceEvent();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.ShortTermDormantAttendancePopupGUI);
        return closed;
    }

    /// <summary>
    /// Used both by the close button and by the popup stack entry registered in OpenWindow.
    /// </summary>
    private void OnCancelButtonPressed(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShortTermDormantAttendancePopupGUI);
    }

    /// <summary>
    /// Maps the reward table's resource type byte to a RewardType; codes not listed, such as 7 to
    /// 13, return None.
    /// </summary>
    private RewardType GetRewardType(byte btype) {
        switch (btype) {
            case 1:
                return RewardType.RedRuby;
            case 2:
                return RewardType.Gold;
            case 3:
                return RewardType.FriendshipPoint;
            case 4:
                return RewardType.ManaStone;
            case 5:
                return RewardType.Coin;
			case 6:
				return RewardType.Stamina;
			case 14:
                return RewardType.Equipment;
            case 15:
                return RewardType.Monster;
            case 17:
                return RewardType.Item;
            case 19:
                return RewardType.Gacha;
            default:
                return RewardType.None;
        }
    }
}

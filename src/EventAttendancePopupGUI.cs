/*
 * Shows a seven-day attendance reward popup. On enable it reads the user's attendance record from
 * the lord user or, failing that, from the saved file, and saves it again. It then lays out six
 * cloned day cells plus a prebuilt seventh-day cell, each marked as checked, missed or current.
 * The current day's cell is kept in selectItem, so Start, which runs after the first OnEnable, can
 * play the delayed check animation on it. Closing removes the cloned cells, clears the user's show
 * flag and notifies the event system. LoadData and GetAttendanceData share one comma-separated
 * format, so they must change together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventAttendancePopupGUI : WindowGUI
{
    [SerializeField]
    private EventAttendanceElement element;
    [SerializeField]
    private EventAttendanceElement element7thDay;
    [SerializeField]
    private GameObject flagCooCooGo;

    [SerializeField]
    private GameObject rootOfElements;
    [SerializeField]
    private UIButton uiCloseButton;

    [SerializeField]
    private UILabel uiCharacterDesc;

    [SerializeField]
    private UILabel uiDescLabel;
    [SerializeField]
    private UILabel uiWarningNoticeLabel;
    [SerializeField]
    private UILabel uiBottomLabel;

    readonly private float xOffset = 30f;
    readonly private float xSpace = 245f;

    readonly private float ySpace = 298.6f;

    readonly private int columnsInRow = 7;

    private Vector3[] flagPosition = new Vector3[2];

    /// <summary>
    /// Cell for today's day index, set in OpenWindow and animated from Start; stays null when no
    /// shown cell has that index.
    /// </summary>
    private EventAttendanceElement selectItem;

    [SerializeField]
    float boxTwinkleStarTime = 1.5f;
    [SerializeField]
    float boxTwinkleScale = 0.2f;

    [SerializeField]
    float effectExplosionTime = 1f;
    [SerializeField]
    float effectScale = 0.2f;

    readonly private float yOffset;

    /// <summary>
    /// Holds only the cells cloned in OpenWindow; the seventh-day cell is a scene object and is not
    /// listed, so CloseWindow does not destroy it.
    /// </summary>
    private List<GameObject> listElement = new List<GameObject>();

    protected override void Awake()
    {
        // Turns on the TweenScale attached to this object, if there is one, so the window plays
        // its scale tween.
        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts != null)
        {
            ts.enabled = true;
        }
    }

    protected override void OnEnable()
    {
        flagCooCooGo.SetActive(true);
        // Opening from OnEnable means each activation rebuilds the cells; the isOpened check in
        // OpenWindow stops a second build while the window is already open.
        OpenWindow();
    }

    protected override void OnDisable()
    {
    }

    protected override void Start()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCancelButtonPressed;
        }

        // Start runs once, after the first OnEnable, so OpenWindow has already set selectItem
        // here; the check animation plays only on that first activation.
        if (selectItem != null)
        {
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
        if (isOpened)
        {
            return false;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;

        AttendanceShort data = lordUser.newUserAttendanceData;
        // Converts the 1-based count to a 0-based day index: a count of 3 means today is cell 2.
        int nowAttendCheckCount = lordUser.newUserAttendanceCheckCount - 1;

        // When the in-memory record is missing, falls back to the copy saved by an earlier open;
        // with neither, the window closes without building anything.
        if (data == null || data.check_list == null)
        {
            if (LoadData(ref data) == false)
            {
                CloseWindow();
                return false;
            }
        }

        // Written on every open that gets this far, so the saved file holds the record last shown.
        SaveAttendanceData(data);

        InputController.instance.PushPopup(OnCancelButtonPressed, false);

        ShortAttendPopup attendPopup = ShortAttendPopupManager.instance.GetDataWithDay(data.popup_code);
        // Reward rows are indexed by day; the layout loop reads indexes 0 to 6 and skips null
        // rows.
        ShortAttendData[] attendDataArr = ShortAttendDataManager.instance.GetShortAttendanceData(attendPopup);

        uiDescLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendPopup.popupDesc));
        uiWarningNoticeLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendPopup.popupWarning));
        uiBottomLabel.text = StringTableManager.instance.GetDataId(25112);

        // The template stays hidden; only its clones are shown.
        element.gameObject.SetActive(false);

        byte[] checkArr = null;
        // One flag per day, true where that day counts as checked.
        bool[] boolArr = new bool[this.columnsInRow];

        checkArr = data.check_list.ToArray();

        // Today's cell is treated as checked in advance.
        if (Global.IsValidValue(nowAttendCheckCount))
        {
            if (checkArr.Length > nowAttendCheckCount || nowAttendCheckCount == 0)
            {
                boolArr[nowAttendCheckCount] = true;
            }
        }

        // check_list holds 1-based day numbers, and each is shifted to a 0-based index. A stored 0
        // wraps to 255 as a byte and, like any day above 7, is skipped by the range test.
        for (int i = 0; i < checkArr.Length; i++)
        {
            byte index = (byte)(checkArr[i] - 1);
            if (index >= boolArr.Length || Global.IsInvalidValue(index))
            {
                continue;
            }

            boolArr[index] = true;
        }

        // ySpace는 첫번째 줄과 두번째 줄 y 좌표 차.

        // ySpace는 원래 보상 아이콘은 220 이고 화살표 높이도 220인데, 애니메이션 때문에 40만큼 올라간 상태만 화살표가 아래로 붙어야 하므로 220 + 40 + 설계자료보다 약간 더 내려가야거 일단 정상적으로 보여서 내림.
        int xSpace = 182;
        // These locals hide the fields of the same name. Cells 0 to 2 sit in the upper row at y
        // 242 and cells 3 to 5 in the lower row at y 0. Each cell is 182 apart, starting from x
        // -138, so cell 4 lands at (44, 0).
        int ySpace = 242;
        if (rootOfElements != null)
        {
            for (int i = 0; i < columnsInRow; i++)
            {
                ShortAttendData attendData = attendDataArr[i];
                if (attendData == null)
                {
                    continue;
                }

                EventAttendanceElement el = null;
                // The last day uses its own prebuilt cell, which is neither cloned nor moved.
                if (i == columnsInRow - 1)
                {
                    el = element7thDay;
                }
                else
                {
                    el = Instantiate(element) as EventAttendanceElement;
                    el.gameObject.SetActive(true);
                    // element는 이미 만들어져 있으므로 0번부터 n번까지 모두 리스트에 들어가 있다.
                    // 따라서 생성된 것들만 따로 리스트로 관리.
                    listElement.Add(el.gameObject);

                    int xColumnIndex = xSpace * i;

                    // columnsInRow / 2 is 3, so from cell 3 on the column restarts at 0 and the
                    // row drops. ySpace stays 0 for all later cells because i only rises.
                    if (i >= columnsInRow / 2)
                    {
                        xColumnIndex = xSpace * (i - columnsInRow / 2);
                        ySpace = 0;
                    }

                    UtilFunc.SetTransform(el.gameObject, rootOfElements.transform, el.gameObject.transform);

                    el.gameObject.transform.localPosition = new Vector3(-138f + xColumnIndex, ySpace, 0);
                    el.gameObject.transform.localScale = Vector3.one;

                    el.name = "Day_" + i;
                }

                bool questionMark = false;
                bool check = false;

                if (boolArr[i])
                {
                    check = true;
                }

                // Unchecked days before today are shown as missed with a question mark. For
                // example, with today at index 2 and check_list [1], cell 1 gets one.
                if (!check && i < nowAttendCheckCount)
                {
                    questionMark = true;
                }

                // Today's cell is remembered for the animation and never shows a question mark.
                if (i == nowAttendCheckCount)
                {
                    selectItem = el;
                    questionMark = false;
                }

                RewardType type = GetRewardType(attendData.resourceType);

                string strValue = string.Empty;

                // Hero packages show their second resource value as the amount; every other type
                // uses the row's display text.
                if (type == RewardType.HeroPackage)
                {
                    strValue = attendData.resourceValue02.ToString();
                }
                else
                {
                    strValue = attendData.display;
                }

                el.SetReward(i, nowAttendCheckCount, type, attendData.name, strValue, attendData.resourceValue01, attendData.resourceValue02, check, questionMark);
            }
        }

        return base.OpenWindow();
    }

    /// <summary>
    /// Runs over two delays. After boxTwinkleStarTime it attaches the small highlight effect to the
    /// cell and sets every particle's start size to boxTwinkleScale. After effectExplosionTime it
    /// marks the cell checked and plays the burst effect, scaled by effectScale.
    /// </summary>
    IEnumerator IEAttendanceCheckEffect(EventAttendanceElement element)
    {
        yield return new WaitForSeconds(boxTwinkleStarTime);

        // 표적 효과.
        GameObject checkEffect = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);
        checkEffect.transform.parent = element.rootOfEffect.gameObject.transform;
        checkEffect.transform.localPosition = new Vector3(0, 0, 0);

        ParticleSystem[] particles = checkEffect.GetComponentsInChildren<ParticleSystem>();

        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i] != null)
                {
                    particles[i].startSize = boxTwinkleScale;
                }
            }
        }

        yield return new WaitForSeconds(effectExplosionTime);
        // 표적 효과.

        element.SetChecked(true, false, false, true);

        // 펑펑 효과!
        checkEffect = EffectManager.PlayUIEffect(EffectId.ShortTermAttendanceEffect, element.rootOfEffect, true, true);
        if (checkEffect != null)
        {
            checkEffect.transform.parent = element.rootOfEffect.gameObject.transform;
            checkEffect.transform.localPosition = new Vector3(0, 0, 0);
            checkEffect.transform.localScale *= effectScale;
        }
        // 펑펑 효과!
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }

        // Clones are destroyed at once, so the fresh clones added by the next OpenWindow do not
        // sit beside old cells under rootOfElements.
        if (listElement != null)
        {
            for (int i = 0; i < listElement.Count; i++)
            {
                GameObject element = listElement[i];
                if (element != null)
                {
                    DestroyImmediate(element);
                }
            }

            listElement.Clear();
        }

        bool closed = base.CloseWindow();

        // Clears the user's flag for showing this popup, even when the base close returns false.
        LordUserManager.instance.lordUser.isNeedShowNewUserAttendance = false;

        EventGenerator.instance.UpdatePostAttendanceEvent();

        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.EventAttendancePopupGUI);

        return closed;
    }

    /// <summary>
    /// Bound both to the close button and to the input controller's popup stack; it closes through
    /// GUIManager rather than calling CloseWindow directly.
    /// </summary>
    private void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        GUIManager.instance.CloseWindow(WindowType.EventAttendancePopupGUI);
    }

    /// <summary>
    /// Maps the table's resource type code to a reward type; unlisted codes, such as 7 to 13, give
    /// None.
    /// </summary>
    private RewardType GetRewardType(byte btype)
    {
        switch (btype)
        {
            case 1: return RewardType.RedRuby;
            case 2: return RewardType.Gold;
            case 3: return RewardType.FriendshipPoint;
            case 4: return RewardType.ManaStone;
            case 5: return RewardType.Coin;
            case 6: return RewardType.Stamina;
            case 14: return RewardType.Equipment;
            case 15: return RewardType.Monster;
            case 16: return RewardType.Costume;
            case 17: return RewardType.Item;
            case 19: return RewardType.Gacha;
            case 27: return RewardType.GachaSet;
            case 51: return RewardType.HeroPackage;
            default: return RewardType.None;
        }
    }

    /// <summary>
    /// Reads the record written by SaveAttendanceData. The fields come in this order: popup_code,
    /// now_count, list length, the list entries, is_update, target, due_days. Returns false when
    /// the file is absent or any field is missing or fails to parse; the caller then closes the
    /// window, so a partly filled record left in shortData goes unused.
    /// </summary>
    bool LoadData(ref AttendanceShort shortData)
    {
        string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "newAttendanceData");

        if (ES2.Exists(filePath) == false)
        {
            return false;
        }

        try
        {
            string value = ES2.Load<string>(filePath);

            string[] data = value.Split(',');

            shortData = new AttendanceShort();

            int i = 0;

            shortData.popup_code = int.Parse(data[i++]);
            shortData.now_count = int.Parse(data[i++]);

            shortData.check_list = new List<byte>();

            int aCount = int.Parse(data[i++]);
            for (int j = 0; j < aCount; j++)
            {
                shortData.check_list.Add(byte.Parse(data[i++]));
            }

            shortData.is_update = bool.Parse(data[i++]);
            shortData.target = short.Parse(data[i++]);
            shortData.due_days = short.Parse(data[i++]);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds the comma-separated text that LoadData reads back. For example, popup_code 5,
    /// now_count 2, check_list [1, 2], is_update true, target 7 and due_days 3 give
    /// "5,2,2,1,2,True,7,3". A null list is written with length 0.
    /// </summary>
    string GetAttendanceData(AttendanceShort shortData)
    {
        string str = string.Empty;

        str = string.Format("{0},{1}", shortData.popup_code, shortData.now_count);

        if (shortData.check_list != null)
        {
            str += string.Format(",{0}", shortData.check_list.Count);

            for (int i = 0; i < shortData.check_list.Count; i++)
            {
                str += string.Format(",{0}", shortData.check_list[i]);
            }
        }
        else
        {
            str += string.Format(",{0}", 0);
        }

        str += string.Format(",{0}", shortData.is_update);

        str += string.Format(",{0}", shortData.target);
        str += string.Format(",{0}", shortData.due_days);

        return str;
    }

    /// <summary>
    /// Writes -1 under the newuserattendanceinfo key, then the serialized record under
    /// newAttendanceData. Any exception is swallowed, so a failed save does not stop the popup from
    /// opening.
    /// </summary>
    void SaveAttendanceData(AttendanceShort shortData)
    {
        try
        {
            // 이건 어차피 공용으로 쓰니까 일반 경로 사용하자.
            string dataPathNewUserAttendanceInfo = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "newuserattendanceinfo");
            ES2.Save(-1, dataPathNewUserAttendanceInfo);

            string dataPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "newAttendanceData");
            ES2.Save(GetAttendanceData(shortData), dataPath);
        }
        catch (System.Exception)
        {
        }
    }
}

/*
 * Runs the bingo event window. DisplayView fills it from a view result: the reset button and
 * special card, a title with the schedule dates, a hero banner, reward icons and a grid of cells
 * five wide. UpdateBingoCardInfo applies a draw result. It enables the buttons, updates the
 * special card, and broadcasts the lit index through BingoManager so the matching BingoCardItem
 * pulses. It also marks newly earned rewards. The reset and buy buttons send requests through
 * NetworkManager. They depend on eventId and isFinish, which DisplayView must set first.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;

public class BingoGUI : WindowGUI
{
    #region ui variable
    [SerializeField] private UIButton uiCloseBtn;
    [SerializeField] private UILabel uiFinalReward;
    [SerializeField] private UILabel uiRuleLab;
    [SerializeField] private UILabel uiSpecialCardDes;
    [SerializeField] private UILabel uiSpecialCardBuyDesc;
    [SerializeField] private UILabel uiEventTitle;
    [SerializeField] private UILabel uiEventDesclab;
    [SerializeField] private UILabel uiNormalRewardLab;
    [SerializeField] private UILabel uiCardLab;

    [SerializeField] private RewardIcon rewardItem;
    [SerializeField] private UILabel uiRewardLab;

    [SerializeField] private BingoCardItem uiSpecialCard;
    [SerializeField] private UILabel uiResetNumbersLab;

    [SerializeField] private RewardIcon guaranteeRewardItem;
    [SerializeField] private UIButton uiResetNumbersBtn;
    [SerializeField] private SpriteOnOff uiResetNumbersOnOff;
    [SerializeField] private UIButton uiBuyBtn;

    [SerializeField] private Transform rewardParent;
    [SerializeField] private RewardIcon uiRewardItemTemp;
    private RewardIcon[] uiRewardIcons;

    [SerializeField] private Transform cardParent;
    [SerializeField] private BingoCardItem uicardItemTemp;
    private BingoCardItem[] cardIcons;

    [SerializeField] private UISprite uiBannerHero;

    /// <summary>
    /// True once the result reports bingo == 1; both request buttons then show a finished message
    /// instead of sending.
    /// </summary>
    private bool isFinish;
    /// <summary>
    /// Event id from the last DisplayView, used for requests and schedule lookups.
    /// </summary>
    private int eventId;
    #endregion

    #region Unity Life Cycle
    /// <summary>
    /// Fills fixed texts from the string table once; each label is skipped when not assigned.
    /// </summary>
    void Awake()
    {
        if (uiRuleLab != null)
        {
            uiRuleLab.text = StringTableManager.GetStringAtValue(1576961);
        }
        if (uiSpecialCardDes != null)
        {
            uiSpecialCardDes.text = StringTableManager.GetStringAtValue(1576962);
        }
        if (uiSpecialCardBuyDesc != null)
        {
            uiSpecialCardBuyDesc.text = StringTableManager.GetStringAtValue(1576969);
        }
        if (uiEventDesclab != null)
        {
            uiEventDesclab.text = StringTableManager.GetStringAtValue(1576964);
        }
        if (uiNormalRewardLab != null)
        {
            uiNormalRewardLab.text = StringTableManager.GetStringAtValue(1576976);
        }
        if (uiCardLab != null)
        {
            uiCardLab.text = StringTableManager.GetStringAtValue(1576977);
        }
        if (uiFinalReward != null)
        {
            uiFinalReward.text = StringTableManager.GetStringAtValue(1576992);
        }
    }

    /// <summary>
    /// Every subscription here has a matching removal in OnDisable, so enabling the window again
    /// does not add handlers twice.
    /// </summary>
    protected override void OnEnable()
    {
        if (uiCloseBtn != null)
        {
            UIEventListener.Get(uiCloseBtn.gameObject).onClick += OnClickClose;
        }
        if (uiResetNumbersBtn != null)
        {
            UIEventListener.Get(uiResetNumbersBtn.gameObject).onClick += OnClickResetNumbers;
        }
        if (uiBuyBtn != null)
        {
            UIEventListener.Get(uiBuyBtn.gameObject).onClick += OnClickBuy;
        }
        if (BingoManager.instance != null)
        {
            BingoManager.instance.OnUpdateBingoButtonState += OnButtonState;
        }
    }

    protected override void OnDisable()
    {
        if (uiCloseBtn != null)
        {
            UIEventListener.Get(uiCloseBtn.gameObject).onClick -= OnClickClose;
        }
        if (uiResetNumbersBtn != null)
        {
            UIEventListener.Get(uiResetNumbersBtn.gameObject).onClick -= OnClickResetNumbers;
        }
        if (uiBuyBtn != null)
        {
            UIEventListener.Get(uiBuyBtn.gameObject).onClick -= OnClickBuy;
        }
        if (BingoManager.instance != null)
        {
            BingoManager.instance.OnUpdateBingoButtonState -= OnButtonState;
        }
    }
    protected override void Start()
    {

    }
    #endregion

    #region Function
    public void DisplayView(Result_GET_BINGO_VIEW bingoInfo)
    {
        eventId = bingoInfo.event_id;
        isFinish = bingoInfo.bingo == 1;
        // The reset button is lit only when special_print.use_able is non-zero;
        // OnClickResetNumbers checks this lit state.
        uiResetNumbersOnOff.state = bingoInfo.special_print.use_able == 0 ? ButtonState.Off : ButtonState.On;
        uiResetNumbersLab.text = bingoInfo.special_print.num.ToString();
        uiSpecialCard.UpdataData(bingoInfo.special_print.card, bingoInfo.special_print.use_able);

        // Null when no bingo schedule with this id is active at server time; the title, banner,
        // rewards and card grid are then all left as they were.
        AchieveEventSchedule data = BingoManager.instance.GetBingoEventSchedule(eventId);
        if (data != null)
        {
            DateTime enableStartTime = Convert.ToDateTime(data.startDate);
            DateTime enableEndTime = Convert.ToDateTime(data.endDate);
            string iStr = StringTableManager.GetStringAtValue(1576963);
            if (uiEventTitle != null)
            {
                // Both dates are formatted down to minutes and passed to the string-table format.
                uiEventTitle.text = string.Format(iStr, enableStartTime.ToString("yyyy/MM/dd HH:mm"), enableEndTime.ToString("yyyy/MM/dd HH:mm"));
            }

            SelectBannerShow(data);
        }

        #region reward item
        // Spacing in local units; the reward column uses both offsets, while the card grid uses
        // xOffset for rows and columns alike.
        int xOffset = 105;
        int yOffset = 105;
        AchieveEventSchedule schedule = BingoManager.instance.GetBingoEventSchedule(bingoInfo.event_id);
        if (schedule != null)
        {
            // The first entry feeds rewardItem and the second guaranteeRewardItem; the code reads
            // both by index, so the list needs at least two entries.
            List<PostSlaveReward> rewardList = PostSlaveRewardManager.instance.GetBingoRewardList(DataFunc.ConvertDecToHex(schedule.rewardChoice1), DataFunc.ConvertDecToHex(schedule.rewardChoice2));
            PostSlaveReward reward = rewardList[0];
            if (rewardItem != null)
            {
                rewardItem.UpdateDisplayAtReward(reward, false, false);
                rewardItem.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                rewardItem.gameObject.SetActive(true);      
                rewardItem.OnSelectedEvent += OnRewardIconButton;
                if (string.IsNullOrEmpty(rewardItem.curRewardName))
                {
                    uiRewardLab.gameObject.SetActive(false);
                }
                else
                {
                    uiRewardLab.gameObject.SetActive(true);
                    uiRewardLab.text = rewardItem.curRewardName;
                }
                // Shown once bingo is complete; UpdateBingoCardInfo uses this active state to play
                // the completion effect only once.
                rewardItem.ShowBackgroundImage(bingoInfo.bingo == 1);
            }

            reward = rewardList[1];
            if (guaranteeRewardItem != null)
            {
                guaranteeRewardItem.UpdateDisplayAtReward(reward, false, true);
                guaranteeRewardItem.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                guaranteeRewardItem.gameObject.SetActive(true);
                guaranteeRewardItem.OnSelectedEvent += OnRewardIconButton;
            }

            // After the first two entries are dropped, position i in the list matches index i of
            // bingo_reward and of the icons built below.
            rewardList.RemoveRange(0, 2);
            // Icons from an earlier call are destroyed so repeated DisplayView calls rebuild the
            // list rather than pile up.
            if(uiRewardIcons != null && uiRewardIcons.Length > 0)
            {
                for(int i = 0;i < uiRewardIcons.Length; i++)
                {
                    Destroy(uiRewardIcons[i].gameObject);
                }
            }
            uiRewardIcons = new RewardIcon[rewardList.Count];
            for (int i = 0; i < rewardList.Count; i++)
            {
                GameObject itemgo = (GameObject)Instantiate(uiRewardItemTemp.gameObject);
                RewardIcon item = itemgo.GetComponent<RewardIcon>();
                if (item != null)
                {
                    item.transform.parent = rewardParent;
                    this.uiRewardIcons[i] = item;
                    this.uiRewardIcons[i].UpdateDisplayAtReward(rewardList[i], false, true);
                    // Marks line rewards already earned; bingo_reward is read by the same index,
                    // so it needs at least as many entries as the list.
                    this.uiRewardIcons[i].backgroundImage.SetActive(bingoInfo.bingo_reward[i] == 1);
                    item.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                    // Icons 0 to 5 run down a column from the template, 105 apart; later icons run
                    // rightward along icon 5's row. For example, i = 7 gives x = icon5.x + 210 and
                    // y = template.y - 525.
                    if (i <= 5)
                    {
                        item.transform.localPosition = new Vector3(uiRewardItemTemp.transform.localPosition.x,
                            uiRewardItemTemp.transform.localPosition.y - i * yOffset, uiRewardItemTemp.transform.localPosition.z);
                    }
                    else
                    {
                        item.transform.localPosition = new Vector3(uiRewardIcons[5].transform.localPosition.x + (i - 5) * xOffset, 
                            uiRewardIcons[5].transform.localPosition.y, uiRewardIcons[5].transform.localPosition.z);
                    }
                    
                    uiRewardIcons[i].gameObject.SetActive(true);
                    uiRewardIcons[i].OnSelectedEvent += OnRewardIconButton;
                }
            }
            #endregion

            #region card
            // Cells are created only on the first call; later calls reuse them by index, so the
            // card count must not grow between calls.
            if (cardIcons == null)
            {
                cardIcons = new BingoCardItem[bingoInfo.bingo_card.Count];
                for (int i = 0; i < bingoInfo.bingo_card.Count; i++)
                {
                    GameObject itemgo = (GameObject)Instantiate(uicardItemTemp.gameObject);
                    BingoCardItem item = itemgo.GetComponent<BingoCardItem>();
                    if (item != null)
                    {
                        // Five columns: i = 12 gives row 2, column 2, so the offset is +210 in x
                        // and -210 in y from the template.
                        int row = i / 5;
                        int colum = i % 5;
                        item.transform.parent = cardParent;
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = new Vector3(uicardItemTemp.transform.localPosition.x + colum * xOffset,
                            uicardItemTemp.transform.localPosition.y - row * xOffset, uicardItemTemp.transform.localPosition.z);
                        cardIcons[i] = item;
                        // The index i becomes the cell's _number, so a broadcast of i reaches
                        // exactly this cell.
                        cardIcons[i].UpdataData(bingoInfo.bingo_card[i], i);
                        cardIcons[i].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < bingoInfo.bingo_card.Count; i++)
                {
                    if (cardIcons[i] != null)
                    {
                        cardIcons[i].UpdataData(bingoInfo.bingo_card[i], i);
                        cardIcons[i].gameObject.SetActive(true);
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Applies a draw result to a window already filled by DisplayView, since it uses the reward
    /// icons built there.
    /// </summary>
    public void UpdateBingoCardInfo(Result_SHOP_BUY info)
    {
        uiResetNumbersBtn.enabled = true;
        uiBuyBtn.enabled = true;
        BingoInfo bingoInfo = info.bingo_info;
        uiSpecialCard.UpdateCardNumber(bingoInfo.special_print.card, bingoInfo.special_print.use_able);
        uiResetNumbersLab.text = bingoInfo.special_print.num.ToString();
        uiResetNumbersOnOff.state = bingoInfo.special_print.use_able == 0 ? ButtonState.Off : ButtonState.On;
        // light is matched against each cell's index; all enabled cells and the special card
        // receive it.
        BingoManager.instance.UpdateBingoCardState(bingoInfo.light);
        if(bingoInfo.bingo == 1)
        {
            isFinish = true;
            // The effect and sound play only if the final reward's background is still inactive,
            // so a bingo already shown does not replay them.
            if(rewardItem.backgroundImage != null && !rewardItem.backgroundImage.activeSelf)
            {
                rewardItem.ShowIconWithEffect(EffectId.AllStrategiesGUIUEffect, true, true, true);
                SoundManager.PlaySFXOfCreature("UI_AllStrategy", this.gameObject);
            }
        }
        if (bingoInfo.add_print_list != null && bingoInfo.add_print_list.Count > 0)
        {
            for (int i = 0; i < bingoInfo.add_print_list.Count; i++)
            {
                // Entries of add_print_list are used as indices into the line reward icons; icons
                // already marked are skipped.
                if(uiRewardIcons[bingoInfo.add_print_list[i]] != null && !uiRewardIcons[bingoInfo.add_print_list[i]].backgroundImage.activeSelf)
                {
                    uiRewardIcons[bingoInfo.add_print_list[i]].ShowIconWithEffect(EffectId.EventCoinRewardIcon, true, true, true);
                    SoundManager.PlaySFX(UISoundType.Reward, this.gameObject);
                }
            }
            // One mail notice per result that lists new rewards, however many there are.
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PaymentRewardInMail), null);
        }
    }
    #endregion

    #region UI Event Functions
    private void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.BingoGUI);
    }

    /// <summary>
    /// Does nothing while the reset button is unlit.
    /// </summary>
    private void OnClickResetNumbers(GameObject go)
    {
        if (uiResetNumbersOnOff.state == ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
            if (isFinish)
            {
                AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.BingoEventFinished), null);
            }
            else
            {
                NetworkManager.instance.SendAskSpecialBingo(eventId);
            }
        }
    }

    private void OnClickBuy(GameObject go)
    {
        if (isFinish)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.BingoEventFinished), null);
        }
        else
        {
            // Fixed item id checked for a zero count; the prompt leads to GoShopPackage when
            // answered.
            if (InventoryItemManager.instance.GetItemCount(33554433) == 0)
            {
                AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(UIText.NotEnoughBingoTicket), GoShopPackage, false);
            }
            else
            {              
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
                NetworkManager.instance.SendAskNormalBingo(eventId);
            }
        }
    }

    /// <summary>
    /// Cancel leaves everything as is; a locked shop gets a message; otherwise the bingo window and
    /// lobby are closed before the package popup opens.
    /// </summary>
    private void GoShopPackage(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.Cancel) return;

        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
            return;
        }

        GUIManager.instance.CloseWindow(WindowType.BingoGUI);
        GUIManager.instance.CloseWindow(WindowType.MainLobby);
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        PackageShopManager.instance.ShowPopup(111, null);
    }

    /// <summary>
    /// Opens a detail popup chosen by reward type. For monsters the reward list is fetched again,
    /// and every entry whose converted itemValue01 equals dataID passes its itemValue02. Equipment
    /// comes from the equipment table. Any other type gets a popup that is created through
    /// EventGenerator and then fetched.
    /// </summary>
    private void OnRewardIconButton(RewardType type, int dataID, long instanceID)
    {
        if (type == RewardType.Monster)
        {
            MonsterDetailPopup popup = (GUIManager.instance.OpenAndReturnWindow(WindowType.MonsterDetailPopup)) as MonsterDetailPopup;
            AchieveEventSchedule schedule = BingoManager.instance.GetBingoEventSchedule(eventId);
            if (schedule != null)
            {
                List<PostSlaveReward> rewardList = PostSlaveRewardManager.instance.GetBingoRewardList(DataFunc.ConvertDecToHex(schedule.rewardChoice1), DataFunc.ConvertDecToHex(schedule.rewardChoice2));
                for (int i = 0; i < rewardList.Count; i++)
                {
                    int id = DataFunc.ConvertHexU32(rewardList[i].itemValue01.ToString());
                    if (id == dataID)
                    {
                        popup.UpdateDisplayAsCreatureDataID(InventorySelectModeType.Ingredient, dataID, rewardList[i].itemValue02);
                    }
                }
            }
        }
        else if (type == RewardType.Equipment)
        {
            EquipmentInfoPopupGUI popup = (GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup)) as EquipmentInfoPopupGUI;
            EquipTable equip = EquipTableManager.GetData(dataID);
            if (equip != null)
            {
                popup.UpdateDisplay(equip, false);
            }
        }
        else
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
            RewardDetailPopup popup = (GUIManager.instance.GetWindow(WindowType.RewardDetailPopup)) as RewardDetailPopup;
            popup.UpdateDisplay(type, dataID);
        }
    }

    /// <summary>
    /// Raised through BingoManager when a grid cell finishes its pulse.
    /// </summary>
    private void OnButtonState()
    {
        uiResetNumbersBtn.enabled = true;
        uiBuyBtn.enabled = true;
    }

    /// <summary>
    /// The banner takes the illustration of the creature named by schedule.npcName; with no such
    /// creature the sprite stays unchanged.
    /// </summary>
    private void SelectBannerShow(AchieveEventSchedule schedule)
    {
        CreatureData data = CreatureDataManager.GetData(schedule.npcName);
        if(data != null)
        {
            string spriteName = GameRule.GetCreatureIllustSpriteName(data.creatureIcon, 1);
            UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
            uiBannerHero.atlas = atlas;
            uiBannerHero.spriteName = spriteName;
        }
    }
    #endregion
}

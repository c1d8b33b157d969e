/*
 * Shows the expedition rewards for one region at a time and lets the player page through the
 * reward table with the arrow buttons or a horizontal drag on the region image. Start sets the
 * fixed captions and subscribes to the drag and expedition-update events, and OnDestroy removes
 * those subscriptions. OnEnable redraws the stored region and hooks the arrow clicks, which
 * OnDisable unhooks. Every path that changes the view ends in SetRegion, which wraps the index,
 * stores it and redraws all region-dependent labels.
 */
using System;
using UnityEngine;

public class ExpeditionRegionRewardGUI : WindowGUI
{
    [SerializeField]
    private UIButton leftArrowButton;   // 왼쪽 화살표 버튼
    [SerializeField]
    private UIButton rightArrowButton;  // 오른쪽 화살표 버튼
    [SerializeField]
    private UILabel timeReqired;        // 시간 표시 라벨
    [SerializeField]
    private UISprite regionImage;       // 지방 이미지
    [SerializeField]
    private UILabel regionName;         // 지방 이름
    [SerializeField]
    private UILabel regularReward;      // 통상 보상
    [SerializeField]
    private UILabel regularRewardLine2; // 통상 보상2번째 줄
    [SerializeField]
    private UILabel regularRewardValue2;// 통상 보상2번째 줄 수치
    [SerializeField]
    private UILabel regularRewardLine3; // 통상 보상3번째 줄
    [SerializeField]
    private UILabel regularRewardValue3;// 통상 보상3번째 줄 수치
    [SerializeField]
    private UILabel addtionalReward;    // 추가 보상
    [SerializeField]
    private UILabel addtionalRewardLine1;   // 추가 보상 1번째 줄
    [SerializeField]
    private UILabel addtionalRewardLine2;   // 추가 보상 2번째 줄
    [SerializeField]
    private UILabel addtionalRewardLine3;   // 추가 보상 3번째 줄
    [SerializeField]
    private UILabel workmanShipLabel;
    [SerializeField]
    private UILabel workmanShip;
    [SerializeField] private UILabel regionRateExplain;

    // Fields
    private int currentRegionIndex;

    protected override void Start()
    {
        regularReward.text = StringTableManager.GetString(UIText.ExpeditionRewardNormal);
        regularRewardLine2.text = string.Format("{0} : ", StringTableManager.GetString(UIText.ExpeditionRewardOptainHeroEXP));
        regularRewardLine3.text = string.Format("{0} : ", StringTableManager.GetString(UIText.ExpeditionRewardOptainGold));
        addtionalReward.text = StringTableManager.GetString(UIText.ExpeditionRewardAdditional);
        workmanShipLabel.text = StringTableManager.GetString(UIText.CommonBonus);
        regionRateExplain.text = StringTableManager.GetString(UIText.ExpeditionRegionRateExplain);

        // Expects a PageDragEvent component on the region image object, because the result of
        // GetComponent is used without a null check.
        regionImage.gameObject.GetComponent<PageDragEvent>().OnHorizonDragFinishedEvent += OnHorizonDragFinishedEvent;

        EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
    }

    protected override void OnEnable()
    {
        SetRegion(this.currentRegionIndex);

        // Added on every enable and removed in OnDisable, so the handlers do not pile up when the
        // window is shown again.
        UIEventListener.Get(this.leftArrowButton.gameObject).onClick += OnClickLeftArrow;
        UIEventListener.Get(this.rightArrowButton.gameObject).onClick += OnClickRightArrow;
    }

    protected override void OnDisable()
    {
        if (this.leftArrowButton != null)
        {
            UIEventListener.Get(this.leftArrowButton.gameObject).onClick -= this.OnClickLeftArrow;
        }
        if (this.rightArrowButton != null)
        {
            UIEventListener.Get(this.rightArrowButton.gameObject).onClick -= this.OnClickRightArrow;
        }
    }

    protected override void OnDestroy()
    {
        // These checks let teardown go ahead when the image or the event source has already been
        // destroyed.
        if (regionImage != null)
        {
            regionImage.gameObject.GetComponent<PageDragEvent>().OnHorizonDragFinishedEvent -= OnHorizonDragFinishedEvent;
        }

        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
        }
    }

    public void SetRegion(int rewardTableIndex)
    {
        // Wraps by one step: with 5 entries, -1 becomes 4 and 5 becomes 0, and any index past the
        // end also becomes 0.
        if (rewardTableIndex < 0)
        {
            rewardTableIndex = ExpeditionRewardManager.instance.data.Length - 1;
        }
        else if (rewardTableIndex >= ExpeditionRewardManager.instance.data.Length)
        {
            rewardTableIndex = 0;
        }

        this.currentRegionIndex = rewardTableIndex;

        ExpeditionReward item = ExpeditionRewardManager.GetDataAtIndex(this.currentRegionIndex);
        InventoryCreatureData mercenary = InventoryCreatureManager.instance.GetItem(ExpeditionManager.instance.mercenaryID);
        RegionData region = RegionDataManager.GetDataWithValue(0, item.regionId);

        regionImage.atlas = AtlasManager.GetAtlasAsExpeditionRegion(region.regionId);
        regionImage.spriteName = SpriteManager.GetSpriteAsExpeditionRegion(region.regionId);
        float progressRate = DungeonManager.instance.GetRegionClear(region.regionId).progressRate;
        // A progress rate of zero or less hides the bonus, and any other rate is shown as a
        // percentage, so 0.25 becomes "25%".
        if (progressRate <= 0)
        {
            workmanShipLabel.gameObject.SetActive(false);
        }
        else
        {
            this.workmanShip.text = string.Format("{0:#%}", progressRate);
            workmanShipLabel.gameObject.SetActive(true);
        }

        this.timeReqired.text = string.Format("{0} : {1}{2}", StringTableManager.GetString(UIText.ExpeditionRewardDefaultTime), item.time, StringTableManager.GetString(UIText.CommonMinute));
        this.regionName.text = region.regionName;

        // The rate scales the base rewards, and Decimal.ToInt32 drops the fraction. For example,
        // 150 exp at 1.5 gives 225, and 101 gold at 0.5 gives 50.
        decimal rate = ExpeditionManager.instance.GetExpectNormalRewardRate(region.regionId);
        int exp = Decimal.ToInt32((decimal)item.exp * rate);
        int money = Decimal.ToInt32((decimal)item.gold * rate);

        this.regularRewardValue2.text = string.Format(StringTableManager.GetString(UIText.CommonEXPValue), exp);
        this.regularRewardValue3.text = money.ToString();

        // Holds up to three extra-reward lines in the order coin, cash, mana stone, and each line
        // is added only when its field is above zero.
        string[] values = new string[3];
        int index = 0;
        if (item.coinProb > 0)
        {
            values[index] = string.Format("{0} : {1}~{2} {3}", StringTableManager.GetString(UIText.CommonCoin), item.coinMin, item.coinMax, StringTableManager.GetString(UIText.CommonCountUnit));
            ++index;
        }
        if (item.cashProb > 0)
        {
            string value;
            values[index] = value = string.Format("{0} : {1}~{2} {3}", StringTableManager.GetString(UIText.CommonCash), item.cashMin, item.cashMax, StringTableManager.GetString(UIText.CommonCountUnit));
            this.addtionalRewardLine2.text = value;
            ++index;
        }
        if (item.manastone > 0)
        {
            values[index] = string.Format("{0} : {1}~{2} {3}", StringTableManager.GetString(UIText.CommonManaStone), item.manastoneMin, item.manastoneMax, StringTableManager.GetString(UIText.CommonCountUnit));
            ++index;
        }

        for (int i = 0; i < values.Length; ++i)
        {
            if (i == 0)
                this.addtionalRewardLine3.text = values[i];
            else if (i == 1)
                this.addtionalRewardLine2.text = values[i];
            else if (i == 2)
                this.addtionalRewardLine1.text = values[i];
        }
    }

    /// <summary>
    /// Steps back one region with wrap-around and plays the button sound.
    /// </summary>
    private void OnClickLeftArrow(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        SetRegion(currentRegionIndex-1);
    }

    /// <summary>
    /// Steps forward one region with wrap-around and plays the button sound.
    /// </summary>
    private void OnClickRightArrow(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        SetRegion(currentRegionIndex+1);
    }

    /// <summary>
    /// A drag flagged as left goes to the previous region and any other drag goes to the next, with
    /// no sound unlike the arrow buttons.
    /// </summary>
    private void OnHorizonDragFinishedEvent(bool isLeft)
    {
        if (isLeft)
        {
            SetRegion(currentRegionIndex-1);
        }
        else
        {
            SetRegion(currentRegionIndex+1);
        }
    }

    /// <summary>
    /// Ignores both arguments and redraws the current region from fresh manager data on every
    /// expedition update.
    /// </summary>
    private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
    {
        SetRegion(currentRegionIndex);
    }
}

/*
 * Builds and edits a draft of mastery levels on top of the lord's learned masteries, then sends
 * the draft to the server or asks the server for a reset. Create wraps each learned mastery in a
 * LordMasteryUpgrade whose reservedLevel starts at the learned level. ReserveUpMasteryPoint and
 * ReserveDownMasteryPoint move reservedLevel, IsLearnableMaster gates every raise, and
 * UpdateAllOpenCondition recomputes every entry's isOpen flag after each change. RequestUpgrade
 * sends only the gap between reserved and learned levels, and ExcuteLearnMastery applies the
 * server reply and re-bases the draft through Init. Create must run before the other methods,
 * since they all read masteryUpContainer, and currentMasteryType selects the tree used for spend
 * totals and reset requests.
 */
using System.Collections.Generic;
using System;

public class LordMasteryUpgradeController
{
    /// <summary>
    /// Single shared instance; the private constructor keeps other code from creating more.
    /// </summary>
    static private readonly LordMasteryUpgradeController _instance = new LordMasteryUpgradeController();
    static public LordMasteryUpgradeController instance { get { return _instance; } }

    /// <summary>
    /// Tree being worked on: it picks the category summed for the lordpointRequire check and
    /// decides which reset is requested; Clear sets it back to None.
    /// </summary>
    public LordMasteryType currentMasteryType;

    /// <summary>
    /// One entry per learned mastery, in the order of lordMasteryPower.masteryContainer; each
    /// reservedLevel holds learned plus planned levels.
    /// </summary>
    public List<LordMasteryUpgrade> masteryUpContainer = new List<LordMasteryUpgrade>();

    private LordMasteryUpgradeController()
    {
    }

    public void Create()
    {
        // Cleared first so a repeated Create rebuilds the list instead of appending duplicates.
        this.masteryUpContainer.Clear();

        LordMasteryPower lordMasteryPower = LordUserManager.instance.lordData.lordMasteryPower;
        foreach (LordMastery lordMastery in lordMasteryPower.masteryContainer)
        {
            LordMasteryUpgrade lordMasteryUpgrade = new LordMasteryUpgrade();
            lordMasteryUpgrade.originalMastery = lordMastery;
            // Starting at the learned level means nothing is planned yet; isOpen is not set here
            // and is only computed when Init or a reserve call runs UpdateAllOpenCondition.
            lordMasteryUpgrade.reservedLevel = lordMastery.masteryLevel;

            this.masteryUpContainer.Add(lordMasteryUpgrade);
        }
    }

    public void Clear()
    {
        this.masteryUpContainer.Clear();
        this.currentMasteryType = LordMasteryType.None;
    }

    public void Init()
    {
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            // Drops every planned level so each entry matches its learned level before the open
            // flags are recomputed.
            masteryUpgrade.reservedLevel = masteryUpgrade.originalMastery.masteryLevel;
        }
        UpdateAllOpenCondition();
    }

    public void ReserveUpMasteryPoint(LordMasteryUpgrade masteryUpgrade)
    {
        if (!IsLearnableMaster(masteryUpgrade, false))
        {
            return;
        }

        // All checks in IsLearnableMaster passed, so one more level stays below maxNo and within
        // the free points.
        masteryUpgrade.reservedLevel++;
        UpdateAllOpenCondition();
        EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Learn);
    }

    /// <summary>
    /// The first pass sums reservedLevel per rowNo over same-category masteries with a smaller
    /// rowNo than the target; the second pass requires, for each same-category mastery in rows up
    /// to the target's, at least 15 points in the row just before it. Example: target row 3 with
    /// row 1 at 20 and row 2 at 10 passes for row 2 (key 1 holds 20) but fails for row 3 (key 2
    /// holds 10). A preceding row with no entry in the dictionary is not checked.
    /// </summary>
    bool IsEnoughPreLineMasteryPoint(MasteryData learnMasteryData)
    {
        Dictionary<int, int> preLineMasteryPointContainer = new Dictionary<int, int>();
        for (int i = 0; i < this.masteryUpContainer.Count; i++)
        {
            LordMasteryUpgrade masteryUpgrade = this.masteryUpContainer[i];
            if (masteryUpgrade.originalMastery.masteryData.category != learnMasteryData.category)
            {
                continue;
            }
            if (masteryUpgrade.originalMastery.masteryData.rowNo >= learnMasteryData.rowNo)
            {
                continue;
            }
            if (preLineMasteryPointContainer.ContainsKey(masteryUpgrade.originalMastery.masteryData.rowNo))
            {
                preLineMasteryPointContainer[masteryUpgrade.originalMastery.masteryData.rowNo] += masteryUpgrade.reservedLevel;
            }
            else
            {
                preLineMasteryPointContainer[masteryUpgrade.originalMastery.masteryData.rowNo] = masteryUpgrade.reservedLevel;
            }
        }

        for (int i = 0; i < this.masteryUpContainer.Count; i++)
        {
            LordMasteryUpgrade masteryUpgrade = this.masteryUpContainer[i];
            if (masteryUpgrade.originalMastery.masteryData.category != learnMasteryData.category)
            {
                continue;
            }
            if (masteryUpgrade.originalMastery.masteryData.rowNo > learnMasteryData.rowNo)
            {
                continue;
            }
            foreach (KeyValuePair<int, int> masteryPoint in preLineMasteryPointContainer)
            {
                // Only the row directly before this mastery's row is compared; earlier rows are
                // covered when their own masteries come up in this loop.
                if( masteryPoint.Key != masteryUpgrade.originalMastery.masteryData.rowNo - 1)
                {
                    continue;
                }
                if( masteryPoint.Value < 15)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Runs the checks in a fixed order and stops at the first failure, showing its message only
    /// when isShowAlarmMessage is true: required mastery maxed, enough points in preceding rows,
    /// open flag, level below maxNo, free points, then the tree's spend total.
    /// </summary>
    public bool IsLearnableMaster(LordMasteryUpgrade masteryUpgrade, bool isShowAlarmMessage)
    {
        LordMastery originalMastery = masteryUpgrade.originalMastery;
        MasteryData masteryData = originalMastery.masteryData;

        if (!CanLearnMasteryAtRequireMastery(masteryData))
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedRequireMasteryMaster);
            }
            return false;
        }

        if (!IsEnoughPreLineMasteryPoint(masteryData))
        {
            if (isShowAlarmMessage)
            {
                // A preceding-row failure shows the same message as a closed mastery.
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedRequireMasteryOpen);
            }
            return false;
        }

        if (masteryUpgrade.isOpen == false)
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedRequireMasteryOpen);
            }
            return false;
        }

        if (masteryUpgrade.reservedLevel >= masteryData.maxNo)
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryMaxLevel);
            }
            return false;
        }

        //just check user's point range
        int userPoint = 0;
        // Only the battle and support categories map to a point pool; any other category leaves
        // userPoint at 0.
        switch ((LordMasteryType)(masteryData.category))
        {
            case LordMasteryType.BattleMastery:
                userPoint = LordUserManager.instance.lordData.battlePoint;
                break;
            case LordMasteryType.SupportMastery:
                userPoint = LordUserManager.instance.lordData.supportPoint;
                break;
        }

        // Free points are the pool minus every level-up already planned in this category. Example:
        // battlePoint 10 with 9 planned levels leaves 1, so lordpointUse 1 passes and lordpointUse
        // 2 fails.
        if (masteryData.lordpointUse > (userPoint - GetTotalReservedLevelUp((LordMasteryType)(masteryData.category))))
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedMorePoint);
            }
            return false;
        }

        // about locked state of the mastery since tree's sum
        int totalPoint = GetTotalSpendPoint(currentMasteryType);
        // The total is for currentMasteryType, which need not be this mastery's category, and this
        // mastery's own levels are removed so they cannot count toward its own lordpointRequire.
        // Example: tree total 12 with this mastery at 2 gives 10, enough for lordpointRequire 10
        // but not 11.
        totalPoint -= masteryUpgrade.reservedLevel;

        if (totalPoint < masteryData.lordpointRequire)
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedSpendPoint);
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// A closed mastery is refused with a message; a reservedLevel above the learned level drops by
    /// one and re-runs the open checks, which can close and reset masteries that depended on it, so
    /// planned levels never go below learned ones.
    /// </summary>
    public void ReserveDownMasteryPoint(LordMasteryUpgrade masteryUpgrade)
    {
        LordMastery originalMastery = masteryUpgrade.originalMastery;
        MasteryData masteryData = originalMastery.masteryData;

        if (masteryUpgrade.isOpen == false)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedRequireMasteryOpen);
            return;
        }

        // Lowering at the learned level fills the mastery up to the highest learnable level instead.
        if (masteryUpgrade.reservedLevel <= originalMastery.masteryLevel)
        {
            SetMaxMasteryPoint(masteryUpgrade);
        }
        else
        {
            masteryUpgrade.reservedLevel--;
            UpdateAllOpenCondition();
            EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Learn);
        }
    }

    /// <summary>
    /// Raises one level at a time while IsLearnableMaster still allows it, without messages, so it
    /// stops at whichever check fails first. Example: learned 1, maxNo 5, 2 free points and
    /// lordpointUse 1, with the other checks passing: level 2 leaves 1 free point, level 3 leaves
    /// 0, and the loop stops at 3.
    /// </summary>
    void SetMaxMasteryPoint(LordMasteryUpgrade masteryUpgrade)
    {
        while(IsLearnableMaster(masteryUpgrade, false))
        {
            masteryUpgrade.reservedLevel++;

            // This guard compares against originalMastery.maxNo, logs the state to the server and
            // clamps, ending the loop even if IsLearnableMaster would keep passing.
            if(masteryUpgrade.reservedLevel > masteryUpgrade.originalMastery.maxNo)
            {
                DebugUI.SendLogAndStackToServer(string.Format("masteryUpgrade.reservedLevel >= masteryUpgrade.originalMastery.maxNo!! masteryUpgrade.reservedLevel : {0}, masteryUpgrade.originalMastery.maxNo : {1}, masteryUpgrade : {2}", masteryUpgrade.reservedLevel, masteryUpgrade.originalMastery.maxNo, masteryUpgrade.originalMastery.name));
                masteryUpgrade.reservedLevel = masteryUpgrade.originalMastery.maxNo;
                break;
            }
        }

        // Zero means nothing is learned and nothing could be reserved, so the player gets a
        // message instead of a refresh event.
        if (masteryUpgrade.reservedLevel == 0)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryLearedLevel);
        }
        else
        {
            UpdateAllOpenCondition();
            EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Learn);
        }
    }

    public void ReserveCancel()
    {
        // Init discards planned levels in every category, not only the current tree.
        Init();
        EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Cancel);
    }

    public void RequestUpgrade()
    {
        List<ReqOpenMastery> reqOpenMastery = new List<ReqOpenMastery>();
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            // Skips masteries with nothing planned; the request carries only the increase, so
            // learned 2 and reserved 5 sends 3.
            if (masteryUpgrade.originalMastery.masteryLevel >= masteryUpgrade.reservedLevel)
            {
                continue;
            }

            int requestLevel = masteryUpgrade.reservedLevel - masteryUpgrade.originalMastery.masteryLevel;
            // The id is sent as uppercase hexadecimal text, so 26 becomes "1A".
            reqOpenMastery.Add(new ReqOpenMastery(masteryUpgrade.originalMastery.lmasteryId.ToString("X"), requestLevel));
        }

        if (reqOpenMastery.Count <= 0)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryIncreasePointToLearn);
            return;
        }

        // While a tutorial reward is pending, the tutorial flow takes the learn step and no
        // network request is sent.
        if (TutorialManager.instance.serverReward != null)
        {
            TutorialManager.instance.DirectionLearnMastery();
            return;
        }
        NetworkManager.instance.SendOpenMastery(reqOpenMastery);
    }

    /// <summary>
    /// Applies the server's lord data and each returned mastery and records statistics; Init then
    /// resets reserved levels to the masteries' masteryLevel so the draft starts fresh before the
    /// Apply event.
    /// </summary>
    public void ExcuteLearnMastery(LordInfo lord_info, List<MasteryInfo> mastery_info)
    {

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlag);

        foreach (MasteryInfo masteryInfo in mastery_info)
        {
            LordMastery updatedMastery = LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery(masteryInfo);
            GameStatistics.instance.OpenMastery(updatedMastery.lmasteryId, updatedMastery.masteryLevel);
        }

        instance.Init();

        EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Apply);
    }

    public void RequestInitMastery()
    {
        bool isExistLearn = false;
        int resetCount = LordUserManager.instance.lordData.masteryResetCount;
        // The gold cost depends on how many resets have been done.
        int costForMateryReset = GameRule.GetCostForMateryReset(resetCount);
        // Only masteries of currentMasteryType are scanned, and any reservedLevel above zero,
        // learned or planned, counts as something to reset.
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            if (this.currentMasteryType != (LordMasteryType)masteryUpgrade.originalMastery.masteryData.category)
            {
                continue;
            }
            if (0 < masteryUpgrade.reservedLevel)
            {
                isExistLearn = true;
                break;
            }
        }

        if (isExistLearn == false)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryHaveNotLearn);
            return;
        }

        // A false result from the gold check ends the request without a confirmation box.
        if (false == ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, costForMateryReset))
        {
            return;
        }

        string messageString = string.Format(StringTableManager.GetString(ClientMessage.MasteryInit), costForMateryReset);
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = messageString;
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        // OnRequestInitMastery runs when the box closes and only sends the reset on OK.
        messageBoxData.OnResultHandler += OnRequestInitMastery;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    void OnRequestInitMastery(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            return;
        }

        // BattleMastery sends -1; any other currentMasteryType, None included, sends -2.
        if (this.currentMasteryType == LordMasteryType.BattleMastery)
        {
            NetworkManager.instance.SendResetMastery(-1);
        }
        else
        {
            NetworkManager.instance.SendResetMastery(-2);
        }

    }

    /// <summary>
    /// Linear search on masteryData.lmasteryId; returns the first match, or null when none matches.
    /// </summary>
    public LordMasteryUpgrade GetMastery(int masteryID)
    {
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            if (masteryID == masteryUpgrade.originalMastery.masteryData.lmasteryId)
            {
                return masteryUpgrade;
            }
        }
        return null;
    }

    /// <summary>
    /// Entries are updated in container order, so one closed and reset early in the pass changes
    /// the checks of later entries but not of those already visited.
    /// </summary>
    void UpdateAllOpenCondition()
    {
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            UpdateOpenCondition(masteryUpgrade);
        }
    }

    /// <summary>
    /// Uses the same prerequisite, preceding-row and spend-total checks as IsLearnableMaster but
    /// not maxNo or free points; a mastery that fails is closed and its planned levels drop back to
    /// the learned level.
    /// </summary>
    void UpdateOpenCondition(LordMasteryUpgrade mastertUpgrade)
    {
        LordMastery originalMastery = mastertUpgrade.originalMastery;
        MasteryData masteryData = originalMastery.masteryData;

        //current mastery can learn at check
        if (!CanLearnMasteryAtRequireMastery(masteryData))
        {
            mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
            mastertUpgrade.isOpen = false;
            return;
        }

        if(!IsEnoughPreLineMasteryPoint(masteryData))
        {
            mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
            mastertUpgrade.isOpen = false;
            return;
        }

        //just check user's point range
        int userPoint = 0;
        switch ((LordMasteryType)(masteryData.category))
        {
            case LordMasteryType.BattleMastery:
                userPoint = LordUserManager.instance.lordData.battlePoint;
                break;
            case LordMasteryType.SupportMastery:
                userPoint = LordUserManager.instance.lordData.supportPoint;
                break;
        }

        // about locked state of the mastery since tree's sum
        int totalPoint = GetTotalSpendPoint(currentMasteryType);
        totalPoint -= mastertUpgrade.reservedLevel;

        if (masteryData.lordpointRequire > totalPoint)
        {
            mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
            mastertUpgrade.isOpen = false;
            return;
        }
        mastertUpgrade.isOpen = true;
    }

    /// <summary>
    /// An invalid masteryidRequire means no prerequisite. Otherwise the required mastery's
    /// reservedLevel, planned levels included, must reach its maxNo; GetMastery returns null when
    /// no entry matches, so the required id is expected among the loaded masteries.
    /// </summary>
    public bool CanLearnMasteryAtRequireMastery(MasteryData masteryData)
    {
        if (Global.IsInvalidValue(masteryData.masteryidRequire))
        {
            return true;
        }

        LordMasteryUpgrade requireMastery = GetMastery(masteryData.masteryidRequire);

        if (requireMastery.originalMastery.maxNo > requireMastery.reservedLevel)
        {
            return false;
        }

        return true;
    } 

    /// <summary>
    /// Sums reservedLevel over one category, so learned and planned levels both count.
    /// </summary>
    public int GetTotalSpendPoint(LordMasteryType lordMasteryType)
    {
        int totalPoint = 0;
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            if (lordMasteryType == (LordMasteryType)masteryUpgrade.originalMastery.masteryData.category)
            {
                totalPoint += masteryUpgrade.reservedLevel;
            }
        }
        return totalPoint;
    }

    /// <summary>
    /// Sums planned increases only: learned 2 with reserved 4 adds 2, and an entry at or below its
    /// learned level adds nothing.
    /// </summary>
    public int GetTotalReservedLevelUp(LordMasteryType lordMasteryType)
    {
        int totalPoint = 0;
        foreach (LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer)
        {
            if (lordMasteryType != (LordMasteryType)masteryUpgrade.originalMastery.masteryData.category)
            {
                continue;
            }

            if (masteryUpgrade.reservedLevel <= masteryUpgrade.originalMastery.masteryLevel)
            {
                continue;
            }

            totalPoint += masteryUpgrade.reservedLevel - masteryUpgrade.originalMastery.masteryLevel;
        }
        return totalPoint;
    }
}

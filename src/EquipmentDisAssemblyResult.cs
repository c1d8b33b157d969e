/*
 * Collects the per-item rewards from an equipment disassembly and the alchemy counters shown
 * afterwards. SetDisAssemblyReward turns each server reward entry into a DisassemblyRewardResult.
 * It combines the entry with the equipment's inventory data and with the local position of that
 * item's portrait in the equipment menu's right inventory. AddRewardEquipment records instance IDs
 * in a separate list, and Clear resets all of it for the next operation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flat record for one disassembled item. The item ids come from item codes passed through
/// DataFunc.ConvertHexU32, and position_inventory is (-1,-1,-1) when no portrait was found.
/// </summary>
public class DisassemblyRewardResult
{
    public int equip_id;
    public int equip_enchant_count;
    public bool isTranscend;
    public Vector3 position_inventory;
    public int reward_gold;
    public int smelt_item_id;
    public int smelt_item_count;
    public int convert_item_id;
    public int convert_item_count;
    public bool is_jackpot;
}

public class EquipmentDisAssemblyResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);

    /// <summary>
    /// Created in the constructor and replaced only through the public setter; Clear and
    /// SetDisAssemblyReward both use it without a null check.
    /// </summary>
    private List<DisassemblyRewardResult> _disassembles;

    //재화 계산
    private int _equipGrade = default(int);    //재화 계산에 필요
    private int _beforAlchemyCount = 0;//분해 후 연금된 장비 개수 (UI 표시용)
    private int _rewardAlchemyCount = 0; //획득한 연금이(UI 표시용) (어드벤처 투고 조건)
    private int _beforAlchemyPoint = 0; //획득 전 소지중인 연금 포인트(UI 표시용)
    private int _rewardAlchemyPoint = 0; //획득한 누적 연금 포인트(UI 표시용)(분해후 누적된 포인트가 100이상이 되면 흔들림)

    //장비 무한 분해 옵션 설정용
    private long _setModEquipInstanceID = -1;

    private List<long> _equipInstanceList = new List<long>();

#endregion

    public EquipmentDisAssemblyResult() : base(ComposeTypes.EquipmentDisAssembly)
    {
        // The field is always null at this point, so the list is always created here before any
        // other member can run.
        if (_disassembles == null)
        {
            _disassembles = new List<DisassemblyRewardResult>();
        }
        _disassembles.Clear();
    }

#region 프로퍼티
    public ResultType resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }

    public List<DisassemblyRewardResult> disassembles
    {
        get { return _disassembles; }
        set { _disassembles = value; }
    }

    public long setModEquipInstanceID
    {
        get { return _setModEquipInstanceID; }
        set { _setModEquipInstanceID = value; }
    }

    public int equipGrade
    {
        get { return _equipGrade; }
        set { _equipGrade = value; }
    }

    public int beforAlchemyCount
    {
        get { return _beforAlchemyCount; }
        set { _beforAlchemyCount = value; }
    }

    public int rewardAlchemyCount
    {
        get { return _rewardAlchemyCount; }
        set { _rewardAlchemyCount = value; }
    }

    public int beforAlchemyPoint
    {
        get { return _beforAlchemyPoint; }
        set { _beforAlchemyPoint = value; }
    }

    public int rewardAlchemyPoint
    {
        get { return _rewardAlchemyPoint; }
        set { _rewardAlchemyPoint = value; }
    }

    public List<long> equipInstanceList
    {
        get { return _equipInstanceList; }
    }

#endregion

    public override void Clear()
    {
        _resultType = ResultType.None;
        _disassembles.Clear();
        _equipInstanceList.Clear();
        _setModEquipInstanceID = -1;
        // Clear sets the grade to 1, not to the field's initial value of 0.
        _equipGrade = 1;
        _beforAlchemyCount = 0;
        _rewardAlchemyCount = 0;
        _beforAlchemyPoint = 0;
        _rewardAlchemyPoint = 0;
    }

    /// <summary>
    /// Appends to the existing list without clearing it, so call Clear first; the order of
    /// _disassembles follows the order of rewards.
    /// </summary>
    public void SetDisAssemblyReward(List<DisassembleReward> rewards)
    {
        DisassembleReward reward = null;
        InventoryEquipmentData inventoryData = null;

        // The as-cast yields null when the window is missing or of another type; in that case
        // every entry gets the fallback position.
        EquipmentMenuGUI equipGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
        InventoryEquipGUI rightInventroy = equipGUI != null ? equipGUI.rightInventory : null;

        Vector3 position = Vector3.zero;
        PortraitIconBase portrait = null;

        // Each reward's equip_idx is read from InventoryEquipmentManager, so the equipment must
        // still be findable there when this runs.
        for (int i = 0; i < rewards.Count; i++)
        {
            DisassemblyRewardResult disassemblyReward = new DisassemblyRewardResult();

            reward = rewards[i];
            inventoryData = InventoryEquipmentManager.instance.GetItem(reward.equip_idx);

            disassemblyReward.equip_id = inventoryData.data.equipId;
            disassemblyReward.equip_enchant_count = inventoryData.enchantCount;
            disassemblyReward.isTranscend = inventoryData.IsTranscend();

            portrait = rightInventroy != null ? rightInventroy.GetPortraitAtId(reward.equip_idx) : null;
            // Uses the portrait's localPosition, which is relative to its parent; (-1,-1,-1) marks
            // that no portrait was found.
            position = portrait != null ? portrait.transform.localPosition : new Vector3(-1f, -1f, -1f);

            disassemblyReward.position_inventory = position;
            disassemblyReward.is_jackpot = reward.is_jackpot;
            disassemblyReward.reward_gold = reward.reward_gold;
            disassemblyReward.smelt_item_id = DataFunc.ConvertHexU32(reward.reward_smelt_item.item_code);
            disassemblyReward.smelt_item_count = reward.reward_smelt_item.item_count;
            disassemblyReward.convert_item_id = DataFunc.ConvertHexU32(reward.reward_convert_item.item_code);
            disassemblyReward.convert_item_count = reward.reward_convert_item.item_count;

            _disassembles.Add(disassemblyReward);
        }
    }

    public void AddRewardEquipment(long instanceID)
    {
        _equipInstanceList.Add(instanceID);
    }
}

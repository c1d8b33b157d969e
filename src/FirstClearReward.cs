/*
 * Plain data holder describing the rewards granted on a first clear; it has no logic, and callers
 * set whichever fields apply.
 */
using UnityEngine;

public class FirstClearReward
{
    /// <summary>
    /// Counts and amounts start at 0, so an unset currency or stat reward reads as zero.
    /// </summary>
    private bool _isFirstClear;
    public bool isFirstClear { get { return _isFirstClear; } set { _isFirstClear = value; } }
    private int _firstRewardGold;
    public int firstRewardGold { get { return _firstRewardGold; } set { _firstRewardGold = value; } }
    private int _firstRewardCash;
    public int firstRewardCash { get { return _firstRewardCash; } set { _firstRewardCash = value; } }
    private int _firstRewardManaStone;
    public int firstRewardManaStone { get { return _firstRewardManaStone; } set { _firstRewardManaStone = value; } }
    private int _firstRewardLordEXP;
    public int firstRewardLordEXP { get { return _firstRewardLordEXP; } set { _firstRewardLordEXP = value; } }
    private int _firstRewardStaminaPVP;
    /// <summary>
    /// Exposed as firstRewardPVPStamina while the backing field is named _firstRewardStaminaPVP.
    /// </summary>
    public int firstRewardPVPStamina { get { return _firstRewardStaminaPVP; } set { _firstRewardStaminaPVP = value; } }

    /// <summary>
    /// Starts at RecruitType.None until a recruit reward is assigned.
    /// </summary>
    private RecruitType _recuritType = RecruitType.None;
    public RecruitType recuritType { get { return _recuritType; } set { _recuritType = value; } }
    /// <summary>
    /// Each id field from here through the set gacha id starts at -1, while their count fields
    /// start at 0.
    /// </summary>
    private long _firstRewardCreatureID = -1;
    public long firstRewardCreatureID { get { return _firstRewardCreatureID; } set { _firstRewardCreatureID = value; } }
    private long _firstRewardEquipmentID = -1;
    public long firstRewardEquipmentID { get { return _firstRewardEquipmentID; } set { _firstRewardEquipmentID = value; } }
    private long _firstRewardRuneID = -1;
    public long firstRewardRuneID { get { return _firstRewardRuneID; } set { _firstRewardRuneID = value; } }
    private long _firstRewardMonsterID = -1;
    public long firstRewardMonsterID { get { return _firstRewardMonsterID; } set { _firstRewardMonsterID = value; } }
    private long _firstRewardItemID = -1;
    public long firstRewardItemID { get { return _firstRewardItemID; } set { _firstRewardItemID = value; } }
    /// <summary>
    /// Item and gacha counts pair with the ids above; a count of 0 with id -1 is the default state.
    /// </summary>
    private int _firstRewardItemCount;
    public int firstRewardItemCount { get { return _firstRewardItemCount; } set { _firstRewardItemCount = value; } }
    private int _firstRewardGachaID = -1;
    public int firstRewardGachaID { get { return _firstRewardGachaID; } set { _firstRewardGachaID = value; } }
    private int _firstRewardGachaCount;
    public int firstRewardGachaCount { get { return _firstRewardGachaCount; } set { _firstRewardGachaCount = value; } }
    private int _firstRewardSetGachaID = -1;
    public int firstRewardSetGachaID { get { return _firstRewardSetGachaID; } set { _firstRewardSetGachaID = value; } }
    private int _firstRewardSetGachaCount;
    public int firstRewardSetGachaCount { get { return _firstRewardSetGachaCount; } set { _firstRewardSetGachaCount = value; } }

    /// <summary>
    /// Created with the object and exposed without a setter, so callers fill in its geneData and
    /// rewardCount instead of replacing it.
    /// </summary>
    private RewardGene _rewardGene = new RewardGene();
    public RewardGene rewardGene { get { return _rewardGene; } }

    /// <summary>
    /// Both start as new empty instances rather than null, but unlike rewardGene they can be
    /// replaced.
    /// </summary>
    private CostumeData _costumeData = new CostumeData();
    public CostumeData costumeData { get { return _costumeData; } set { _costumeData = value; } }
    private EquipSelectData _equipSelectData = new EquipSelectData();
    public EquipSelectData equipSelectData { get { return _equipSelectData; } set { _equipSelectData = value; } }
}

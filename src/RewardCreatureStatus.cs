/*
 * Pairs a creature instance's current experience and level with reward values, as plain settable
 * fields without logic.
 */
using UnityEngine;

public class RewardCreatureStatus
{
    private long _instanceID;
    public long instanceID { get { return _instanceID; } set { _instanceID = value; } }
    private int _currentEXP;
    public int currentEXP { get { return _currentEXP; } set { _currentEXP = value; } }
    private int _rewardEXP;
    public int rewardEXP { get { return _rewardEXP; } set { _rewardEXP = value; } }

    /// <summary>
    /// The level fields mirror the experience pair: a current value and a reward value.
    /// </summary>
    private int _currentLevel;
    public int currentLevel { get { return _currentLevel; } set { _currentLevel = value; } }
    private int _rewardLevel;
    public int rewardLevel { get { return _rewardLevel; } set { _rewardLevel = value; } }
}

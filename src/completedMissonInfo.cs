/*
 * Records the conditions of a completed mission, where NONE, -1 and false mark a condition as
 * unused.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public struct completedMissonInfo
{
    public JobType jobType;
    public int level;
    public int characterID;
    public bool IsUsingLordSkill;
    public int limitCharacterID;
    public int needMinimumCharacters;

    public bool IsNotCompareMissionInfo
    {
        get
        {
            // True only when every field is unused; a default instance has level 0, so it returns
            // false.
            if (jobType == JobType.NONE && level == -1 && characterID == -1 && limitCharacterID == -1 && needMinimumCharacters == -1 && !IsUsingLordSkill)
                return true;

            return false;
        }
    }
}

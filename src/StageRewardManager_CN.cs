/*
 * Subclasses StageRewardManager without adding any members, so it inherits all behavior.
 */
using UnityEngine;

public class StageRewardManager_CN : StageRewardManager 
{
}

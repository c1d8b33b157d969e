/*
 * Subclasses DefenseRewardManager without adding or overriding any member.
 */
using UnityEngine;

public class DefenseRewardManager_CN : DefenseRewardManager {
}

/*
 * Subclass of InfinityDungeonScheduleManager with no members of its own.
 */
using UnityEngine;

public class InfinityDungeonScheduleManager_CN : InfinityDungeonScheduleManager
{
}

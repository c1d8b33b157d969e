/*
 * Empty subclass of ArenaScheduleManager; all behavior comes from the base.
 */
using UnityEngine;

public class ArenaScheduleManager_CN : ArenaScheduleManager
{
}

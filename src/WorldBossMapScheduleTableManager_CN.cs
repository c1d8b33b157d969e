/*
 * Subclasses WorldBossMapScheduleTableManager without adding or overriding any members.
 */
using UnityEngine;


public class WorldBossMapScheduleTableManager_CN : WorldBossMapScheduleTableManager 
{

}

/*
 * Subclasses WorldBossEventDataManager without adding or overriding any members.
 */
using UnityEngine;


public class WorldBossEventDataManager_CN : WorldBossEventDataManager 
{

}

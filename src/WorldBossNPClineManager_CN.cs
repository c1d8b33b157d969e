/*
 * Subclasses WorldBossNPClineManager without adding or overriding any members.
 */
using UnityEngine;


public class WorldBossNPClineManager_CN : WorldBossNPClineManager 
{

}

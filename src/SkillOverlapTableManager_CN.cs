/*
 * Adds no members to SkillOverlapTableManager; everything it does comes from that base class.
 */
using UnityEngine;

public class SkillOverlapTableManager_CN : SkillOverlapTableManager
{
}

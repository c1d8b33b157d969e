/*
 * Adds nothing to SkillDataManager; all behavior is inherited unchanged.
 */
using UnityEngine;

public class SkillDataManager_CN : SkillDataManager
{
}

/*
 * Adds no members; its static lookups and singleton are those of CrystalSkillInfoManager.
 */
using UnityEngine;

public class CrystalSkillInfoManager_CN : CrystalSkillInfoManager {
}

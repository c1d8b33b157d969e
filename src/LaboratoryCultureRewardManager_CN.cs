/*
 * Declares no members; all behavior is inherited from LaboratoryCultureRewardManager.
 */
using UnityEngine;

public class LaboratoryCultureRewardManager_CN : LaboratoryCultureRewardManager
{

}

/*
 * Declares no members; all behavior is inherited from LaboratoryCultureManager.
 */
using UnityEngine;

public class LaboratoryCultureManager_CN : LaboratoryCultureManager
{

}

/*
 * Declares no members; all behavior is inherited from LaboratoryTimeManager.
 */
using UnityEngine;

public class LaboratoryTimeManager_CN : LaboratoryTimeManager
{

}

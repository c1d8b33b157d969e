/*
 * Declares no members; all behavior is inherited from LaboratoryTimeZoneManager.
 */
using UnityEngine;

public class LaboratoryTimeZoneManager_CN : LaboratoryTimeZoneManager
{

}

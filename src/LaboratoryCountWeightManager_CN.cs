/*
 * Declares no members; all logic is inherited from LaboratoryCountWeightManager.
 */
using UnityEngine;

public class LaboratoryCountWeightManager_CN : LaboratoryCountWeightManager
{

}

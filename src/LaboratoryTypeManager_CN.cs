/*
 * Declares no members; all behavior is inherited from LaboratoryTypeManager.
 */
using UnityEngine;

public class LaboratoryTypeManager_CN : LaboratoryTypeManager
{

}

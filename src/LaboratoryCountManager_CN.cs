/*
 * Adds no members, so everything comes from LaboratoryCountManager.
 */
using UnityEngine;

public class LaboratoryCountManager_CN : LaboratoryCountManager
{

}

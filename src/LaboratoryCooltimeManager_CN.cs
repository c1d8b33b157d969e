/*
 * Adds no members, so everything comes from LaboratoryCooltimeManager.
 */
using UnityEngine;

public class LaboratoryCooltimeManager_CN : LaboratoryCooltimeManager
{

}

/*
 * Subclasses SubMissionStringDataManager without adding any members, so it inherits all behavior.
 */
using UnityEngine;

public class SubMissionStringDataManager_CN : SubMissionStringDataManager 
{
}

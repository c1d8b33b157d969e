/*
 * Subclass of IntimacyDataManager that declares no members.
 */
using UnityEngine;

public class IntimacyDataManager_CN : IntimacyDataManager
{
}

/*
 * Empty subclass of AttendanceDataManager; every member is inherited unchanged.
 */
using UnityEngine;

public class AttendanceDataManager_CN : AttendanceDataManager
{
}

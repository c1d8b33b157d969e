/*
 * Adds nothing to PowerMonManager; every member is inherited unchanged.
 */
using UnityEngine;
using LitJson;

public class PowerMonManager_CN : PowerMonManager
{
}

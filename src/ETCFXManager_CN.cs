using UnityEngine;

/// <summary>
/// ETCFX CN manager
/// </summary>
public class ETCFXManager_CN : ETCFXManager
{
}

using UnityEngine;

/// <summary>
/// EXPComposeCost CN manager
/// </summary>
public class EXPComposeCostManager_CN : EXPComposeCostManager
{
}

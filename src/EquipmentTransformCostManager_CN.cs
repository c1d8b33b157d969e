using UnityEngine;

/// <summary>
/// Adds nothing to EquipmentTransformCostManager; it only gives that manager a second type name.
/// </summary>
public class EquipmentTransformCostManager_CN : EquipmentTransformCostManager {
    public EquipmentTransformCostManager_CN() { } // end constructor
} // end class

using UnityEngine;

/// <summary>
/// Adds nothing to EquipTableManager; it only gives that manager a second type name.
/// </summary>
public class EquipTableManager_CN : EquipTableManager {
    public EquipTableManager_CN() { } // end constructor
} // end class

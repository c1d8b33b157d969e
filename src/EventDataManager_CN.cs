using UnityEngine;

/// <summary>
/// Adds nothing to EventDataManager; it only gives that manager a second type name.
/// </summary>
public class EventDataManager_CN : EventDataManager {
    public EventDataManager_CN() { } // end constructor
} // end class

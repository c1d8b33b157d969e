using UnityEngine;

/// <summary>
/// Adds nothing to EventDateManager; it only gives that manager a second type name.
/// </summary>
public class EventDateManager_CN : EventDateManager {
    public EventDateManager_CN() { } // end constructor
} // end class

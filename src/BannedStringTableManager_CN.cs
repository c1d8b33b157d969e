using UnityEngine;

/// <summary>
/// Empty subclass of BannedStringTableManager; all behavior is inherited.
/// </summary>
public class BannedStringTableManager_CN : BannedStringTableManager
{
}

using UnityEngine;

/// <summary>
/// Empty subclass of BannedStringTableEnglishManager; it shares the base's static members.
/// </summary>
public class BannedStringTableEnglishManager_CN : BannedStringTableEnglishManager
{
}

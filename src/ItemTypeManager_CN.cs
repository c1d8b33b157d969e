using UnityEngine;

/// <summary>
/// Subclass of ItemTypeManager declaring no members of its own.
/// </summary>
public class ItemTypeManager_CN : ItemTypeManager
{
}

using UnityEngine;

/// <summary>
/// Empty subclass; it adds nothing to SetItemTableManager.
/// </summary>
public class SetItemTableManager_CN : SetItemTableManager
{
}

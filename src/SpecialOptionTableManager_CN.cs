using UnityEngine;

/// <summary>
/// Special option table manager.
/// </summary>
public class SpecialOptionTableManager_CN : SpecialOptionTableManager
{
}

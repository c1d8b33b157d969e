using UnityEngine;

/// <summary>
/// Special gacha list manager.
/// </summary>
public class SpecialGachaListManager_CN : SpecialGachaListManager
{
}

using UnityEngine;

/// <summary>
/// Speak monster manager.
/// </summary>
public class SpeakMonsterManager_CN : SpeakMonsterManager
{
}

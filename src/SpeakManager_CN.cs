using UnityEngine;

/// <summary>
/// Speak manager.
/// </summary>
public class SpeakManager_CN : SpeakManager
{
}

using UnityEngine;

/// <summary>
/// Subclass of JPVoiceTableManager with no members of its own.
/// </summary>
public class JPVoiceTableManager_CN : JPVoiceTableManager
{
}

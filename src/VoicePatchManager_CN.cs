/*
 * Subclasses VoicePatchManager without adding or overriding any members.
 */
using UnityEngine;


public class VoicePatchManager_CN : VoicePatchManager 
{

}

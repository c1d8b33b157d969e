// Plain stand-in of the TalkingData analytics SDK's mission reports: records them in the log, with no network (written from the game's calls).
using UnityEngine;

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		Debug.Log("TalkingData: mission begin " + missionId);
	}

	public static void OnCompleted(string missionId)
	{
		Debug.Log("TalkingData: mission completed " + missionId);
	}

	public static void OnFailed(string missionId, string cause)
	{
		Debug.Log("TalkingData: mission failed " + missionId + " (" + cause + ")");
	}
}

// Plain stand-in of the TalkingData analytics SDK's starter: records the start in the log, with no network (written from the game's calls).
using UnityEngine;

public class TalkingData
{
	static readonly TalkingData instance = new TalkingData();

	public static TalkingData Instance
	{
		get { return instance; }
	}

	public void Init()
	{
		Debug.Log("TalkingData: Init");
	}
}

// Plain stand-in of the TSI install-tracking SDK: answers its install info for a channel as JSON, with no network (written from the game's calls).
/// <summary>
/// The install info the game forwards to its server after sign-in.
/// </summary>
public class Tracking
{
	static readonly Tracking instance = new Tracking();

	public static Tracking Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// The install info as a JSON object; the device reports no tracked install, so it names only
	/// the channel asked for.
	/// </summary>
	public string GetJSONObjectinfo(string channelId)
	{
		return Newtonsoft.Json.JsonConvert.SerializeObject(new System.Collections.Generic.Dictionary<string, string> { { "channelid", channelId } });
	}
}

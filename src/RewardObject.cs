/// <summary>
/// One reward the server gives (a game result's box, a gacha's pick): its kind, its table code
/// in hex, how many and at what level.
/// </summary>
public class RewardObject
{
	public ServerResourceType reward_type;
	public string code;
	public int count;
	public int level;
}

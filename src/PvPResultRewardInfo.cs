/// <summary>
/// Is an empty class with no members.
/// </summary>
public class PvPResultRewardInfo
{
}

/// <summary>
/// A member-less class, so its instances carry no data.
/// </summary>
public class GuildMyRank
{
}

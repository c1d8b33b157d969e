public class GuildRaidMemberRankingList
{
}

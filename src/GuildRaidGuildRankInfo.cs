public class GuildRaidGuildRankInfo
{
}

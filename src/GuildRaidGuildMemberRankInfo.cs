public class GuildRaidGuildMemberRankInfo
{
}

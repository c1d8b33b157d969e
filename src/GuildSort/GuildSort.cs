/*
 * Provides two descending comparers written out by hand. Guilds with a larger guild_count and
 * history entries with a later action_time come first, and ties return 0.
 */
namespace GuildSort
{
	
	// 최대인원 참조 함수
	public class GuildMaxMember : System.Collections.Generic.IComparer<GuildCustomInfo>
	{
		public virtual int Compare ( GuildCustomInfo lhs, GuildCustomInfo rhs )
		{
			// Returns 1 when lhs has fewer members. For example, 10 against 20 gives 1, putting
			// the 20-member guild first.
			if (lhs.guild_count < rhs.guild_count) {
				return 1;
			} else if (lhs.guild_count == rhs.guild_count) {
				return 0;
			} else {
				return -1;
			}
		}
	}

	// 과거 기록 참조 함수
	public class GuildOldHistory : System.Collections.Generic.IComparer<GuildHistory>
	{
		public virtual int Compare ( GuildHistory lhs, GuildHistory rhs )
		{
			if (lhs.action_time.Ticks < rhs.action_time.Ticks) {
				return 1;
			} else if (lhs.action_time.Ticks == rhs.action_time.Ticks) {
				return 0;
			} else {
				return -1;
			}
		}
	}
}

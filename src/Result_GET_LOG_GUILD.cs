using System.Collections.Generic;

public class Result_GET_LOG_GUILD : ResultPacket
{
	// 변경된 길드 로그 리스트
	public List<GuildHistory> guild_logs = null;
}

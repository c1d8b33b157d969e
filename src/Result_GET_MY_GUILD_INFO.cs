using System.Collections.Generic;

/// <summary>
/// Own-guild reply. The member list and the achievement lists start null, and attend_count defaults
/// to 0.
/// </summary>
public class Result_GET_MY_GUILD_INFO : ResultPacket
{
	public GuildInfo guild_info = null;
	public List<GuildMember> guild_member = null; // 길드 멤버
	/// <summary>
	/// Only changed achievements are listed, so merge them into local state instead of replacing
	/// it.
	/// </summary>
	public System.Collections.Generic.List<PermanentAchieve> permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public int attend_count = 0; // 출석 체크 회수
	public bool is_attand_reward = false; // 길드 보상 받아간 여부
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}

public enum AttendanceMissionLobbyIconState
{
	Alram,
	New,
	Clear
}

/// <summary>
/// Every value is explicit, so the numbers stay fixed even if members are reordered. Each new state
/// needs its own unused number.
/// </summary>
public enum AttendanceMissionState
{
	None = 0,
	NoSelectedReward = 1,
	Normal = 2, // 보상수령가능/ 보상선택가능 / 진행중
	ClearAchievementEvent = 3, // 출석 미션 도전과제 완료
	AllClear = 4, // 출석 미션 보상 전부 수령
	FinalRewared = 5, // 출석 미션 보상 수령 완료
	Expired = 6, // 출석 미션 기간 만료
}

//
//채팅 탭
//
public enum ChatTabType
{
	/// <summary>
	/// None is set to -1 so that Common starts at 0. Max is then 3, the count of real tabs.
	/// </summary>
	None = -1,

	//
	//공용
	//
	Common,

	//
	//길드
	//
	Guild,

	//
	//뉴비(임시 : 등급 미설정시) 
	//
	Newbie,
	Max
}

public enum ChatType
{
	//
	//기본
	//
	Message,

	//
	//장비
	//
	Equipment,

	//
	//재탄생
	//
	Rebirth,

	//
	//무한 던전 클리어
	//
	DungeonClear,

	//
	//몬스터 레벨업
	//
	CreatureLevelUP,

	//
	//길드 이적 알림
	//
	GuildEvent,

	//
	//소울기어
	//
	SoulGear,

	//
	//로드 레벨업
	//
	LordLevelUP,

	//
	//길드이벤트 소집,창설기록
	//
	GuildHistory
}

//
//쿠쿠 알림 카테고리 분류
//
public enum ChattingAlertCMD
{
	//
	//시스템
	//
	System = -1,

	//
	//로드간 포인트
	//
	FriendPoint = 0,

	//
	//우편함 도착
	//
	Mail = 1,

	//
	//이벤트 알림
	//
	Event = 2,

	//
	//로드간 포인트 요청
	//
	Friend_Req = 3,

	//
	//로드간 포인트 완료
	//
	Friend_Made = 4,
	/// <summary>
	/// Notice continues on from Friend_Made's explicit 4, so Notice is 5, Toast 6, Reward 7, and
	/// GuildJoined through GuildTakeOver are 8 to 10.
	/// </summary>
	Notice,
	Toast,
	Reward,

	//
	//길드 가입 알림
	//
	GuildJoined,

	//
	//길드 제명 알림
	//
	GuildEliminate,

	//
	//길드 이전 및 폐쇄 알림
	//
	GuildTakeOver
}


//
//로그인 에러 코드
//
public enum ChattingErrorCode
{
	/// <summary>
	/// Only this negative code is named in the enum.
	/// </summary>
	LoginFail = -22
}

public enum ChattingErrorType
{
	//
	//서버 연결 실패
	//
	ServerConnectFail,

	//
	//채널 입장 실패
	//
	ChannelJoinFail,

	//
	//채팅 실패
	//
	ChattingFail,
}

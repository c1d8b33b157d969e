/*
 * Holds the signed-in lord's account state: currencies, profile flags, stamina, attendance books,
 * monthly gift subscriptions, level-up package claims and online-play rewards. Most members are
 * plain properties filled from outside, while a few setters also raise EventGenerator
 * notifications or persist a flag through ES2. Update drives the two timers, stamina recovery and
 * online play time. Each timer measures elapsed seconds from GameRule.totalSecond against its own
 * stored baseline, so totals do not depend on how often Update runs. Clear zeroes most of the
 * state but leaves event coins, win counts and attendance data as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LordUser {
	//===============================================================
	private ObscuredInt _cash;										// 프리미엄 캐시 + 보석구입 프리미엄 캐시
	private ObscuredInt _cashJewelry;										// 보석구입 프리미엄 캐시
	private ObscuredInt _gold;										// 일반 캐시 + 보석구입 일반 캐시
	private ObscuredInt _cashgold;										// 보석구입 일반 캐시
	private ObscuredInt _manaStone;
	private ObscuredInt _coin;
	private ObscuredInt _honorCoin;
	private ObscuredInt _eventCoin;
	private ObscuredInt _eventCoinCode; // 이벤트마다 코드가 틀림.

//기타
	private string _nickName;
	private DateTime _accountRegisterTime;
	private bool _isAudlt;
    private int _canLoginTime;
    private short _userPermission;
    private DateTime _lastPlayTime;
	private bool _isNewbieUser;
	private int _dungeonKey;
	private bool _replay;			//리플레이 유도팝업에서 다시하기 할때만 true가 올라옴 던전씬 로비씬 다녀온후 flase로 재설정

	private ObscuredInt _friendShipPoint;
	private ObscuredInt _attackTeamPoint;	// [2014.10.14] 자신이 설정한 공격팀 정보
	
	private ObscuredInt _stamina;							
	private ObscuredInt _maxStamina;
	private bool _isRecoveringStamina;						// [2015.05.07] 스태미나 회복 쿨타임 작동중 여부
	/// <summary>
	/// GameRule.totalSecond at the last stamina step; SetStamina resets it and UpdateStamina
	/// measures elapsed time from it.
	/// </summary>
	private double postCalcStaminaTime;
	
	/// <summary>
	/// Seconds left until the next recovery tick; UpdateStamina counts it down and SetStamina
	/// refills it to updataTimeStamina.
	/// </summary>
	private float _leftTimeUpdateStamina =  9999f;			// [2015.05.07] 마지막 스태미나 갱신 이후 경과 시간
	private float _updataTimeStamina;						// [2015.05.07] 스태미나 갱신 간격
	
	private ObscuredInt _nightmareStamina;							
	private ObscuredInt _maxNightmareStamina;

	private string _myWord = string.Empty;					// 내 한마디
	private List<CoocooGiftData> _coocooGiftList = new List<CoocooGiftData>();

	private int _reservedAttendanceCheckCount;
	private ObscuredInt _attendanceTotalCount = 0;
	private int _attendanceCheckCount = -1;

	private AttendanceShort _shortTermAttendaceData;
	/// <summary>
	/// The attendance counts start at -1, and SetShortAttendance restores -1 when it gets an empty
	/// list.
	/// </summary>
	private int _shortTermAttendanceCheckCount = -1;

	private AttendanceShort _newUserAttendanceData;		// [2016.07.08] 초보유저 출석부
	private int _shortTermTargetAttendanceCheckCount = -1;
	/// <summary>
	/// Kept as an int rather than a bool so that -1 can mean not yet read from the save file; the
	/// property getter loads it lazily.
	/// </summary>
	private int _isNeedShowNewUserAttendance = -1;
	private int _newUserAttendanceCheckCount = -1;

	private AttendanceShort _shortTermTargetAttendanceData;

	private ObscuredInt _pvpTotalWinCount = 0;
	private ObscuredInt _dbWinTotalCount = 0;
	private int _cashBeforePurchased;
	private int _infinityFloorCount = -1;

	/// <summary>
	/// Both alchemy arrays are indexed by equip grade minus one, so grades 1 to 5 map to slots 0 to
	/// 4.
	/// </summary>
	private int[] alchemySetCount = new int[5];
	private int[] maxAlchemySetCount = new int[5];
	/// <summary>
	/// Each slot holds a claimed package level, and 0 marks an empty slot, so at most six levels
	/// can be recorded.
	/// </summary>
	private int[] levelupPackageRewardReceived = new int[6];

	private float _remainOnlineTime;
	private bool _isWorkingOnlineTime;
	/// <summary>
	/// GameRule.totalSecond at the last online-time step; it is reset whenever isWorkingOnlineTime
	/// is switched on.
	/// </summary>
	private double postCalcOnlineTime;
	/// <summary>
	/// Reward times already claimed; GetLeftNextOnlineReward uses its count as the index of the
	/// next reward.
	/// </summary>
	private List<int> _onlineRewardList = new List<int>();
//===============================================================
	public int cash{ 
		// Returns the sum of both parts: with _cash 100 and _cashJewelry 20 the getter gives 120.
		get{ return _cash + _cashJewelry;}
		// Stores only the base part, so callers must pass the amount without cashJewelry.
		set{ _cash = value;}
	}
	public int cashJewelry{ 
		get{ return _cashJewelry;}
		set{ _cashJewelry = value;}
	}

	public int gold{ 
		// Same split as cash: _gold plus the purchased _cashgold part, while the setter writes
		// only _gold.
		get{ return _gold + _cashgold;}
		set{ _gold = value;}
	}
	public int cashGold{ 
		get{ return _cashgold;}
		set{ _cashgold = value;}
	}

	public int manaStone{
		get{ return _manaStone; }
		set{ _manaStone = value; }
	}

	public int coin{
		get { return _coin; }
		set { _coin = value; }
	}

	public int honorCoin
	{
		get { return _honorCoin; }
		set {
			// Set whenever the value differs, up or down, so assigning the same amount raises no
			// UpdateLordInfo event.
			bool isReduceVal = (_honorCoin != value);
			_honorCoin = value;
			if(isReduceVal) {
				EventGenerator.instance.UpdateLordInfo(LordFlag.HonorCoin, LordFlagParameter.None);
			}
		}
	}

	public int eventCoin
	{
		get { return _eventCoin; }
		set { _eventCoin = value; }
	}

	public int eventCoinCode
	{
		get { return _eventCoinCode; }
		set { _eventCoinCode = value; }
	}

	public string nickName{ 
		get{ return _nickName;}
		set{ _nickName = value;}
	}

	public DateTime accountRegisterTime{ 
		get{ return _accountRegisterTime;}
		set{ _accountRegisterTime = value;}
	}

	public bool IsAudlt{ 
		get{ return _isAudlt;}
		set{ _isAudlt = value;}
	}

    public int CanLoginTime {
        get { return _canLoginTime; }
        set { _canLoginTime = value; }
    }

    public short userPermission {
        get { return _userPermission; }
        set { _userPermission = value; }
    }

    public DateTime lastPlayTime {
        get { return _lastPlayTime; }
        set { _lastPlayTime = value; }
    }

    public bool isNewbieUser {
		get {return this._isNewbieUser;}
		set {this._isNewbieUser = value;}
	}

	// [2014.09.22] GM 판별 컨텐츠를 위한 프로퍼티
	public bool isGM {
		get {return (this._userPermission == -100) ? true : false;}
	}

	// [2015.09.24] 던전 첫시작 색나누기를 위한 던전키
	public int dungeonKey{ 
		get{ return _dungeonKey;}
		set{ _dungeonKey = value;}
	}

	public bool replay
	{
		get { return _replay; }
		set { _replay = value; }
	}


	public int friendShipPoint{ 
		get{ return _friendShipPoint;}
		set{ _friendShipPoint = value;}
	}

	// [2014.10.14] 팀구성 변경(상대팀만) - 자신의 팀 id
	public int attackTeamPoint{ 
		get{ return _attackTeamPoint;}
		set{ _attackTeamPoint = value;}
	}

	public int capsuleKey {
		get {
			// Reads the inventory counts of two item ids on every access and adds them; nothing is
			// cached here.
			return InventoryItemManager.instance.GetItemCount(9961473) 
				+ InventoryItemManager.instance.GetItemCount(9961474);
		}
	}

	public int stamina{ 
		get{ return _stamina;}
		set{ _stamina = value;}
	}

	public int maxStamina{ 
		get{ return _maxStamina;}
		private set{ _maxStamina = value;}			// set은 SetStamina 함수를 통해서만 가능함
	}
	
	// [2015.05.08] 스태미나 회복 쿨타임 작동중 여부
	// 작동중 = 스태미나가 가득찬 상태로 t초(현재 30초) 경과
	public bool isRecoveringStamina{
		get{ return _isRecoveringStamina;}
		private set{ _isRecoveringStamina = value;}
	}
	
	// [2015.05.08] 마지막 스태미나 갱신 이후 경과 시간 (단, 이 프로퍼티 세팅이 시계방향 : _leftTimeUpdateStamina 감소, 반시계방향 : _leftTimeUpdateStamina 증가)
	public float leftTimeUpdateStamina{ 
		get{ return _leftTimeUpdateStamina;}
		set{ _leftTimeUpdateStamina = value;}
	}

	public float updataTimeStamina{ 
		get{ return _updataTimeStamina;}
		set{ _updataTimeStamina = value;}
	}

	public int nightmareStamina{ 
		get{ return _nightmareStamina;}
		set{ _nightmareStamina = value;}
	}

	public int maxNightmareStamina{ 
		get{ return _maxNightmareStamina;}
		private set{ _maxNightmareStamina = value;}			// set은 SetStamina 함수를 통해서만 가능함
	}

	public string myWord{ 
		get{ return _myWord;}
		set{ _myWord = value;}
	}

	public List<CoocooGiftData> coocooGiftList{ 
		get{ return _coocooGiftList;}
		set{ _coocooGiftList = value;}
	}

	// [2015.09.23] 출석부
	public int attendanceCheckCount{ 
		get{ return _attendanceCheckCount;}
		set{ _attendanceCheckCount = value;}
	}
	public int reservedAttendanceCheckCount{ 
		get{ return _reservedAttendanceCheckCount;}
		set{ _reservedAttendanceCheckCount = value;}
	}
	public int shortTermAttendanceCheckCount{ 
		get{ return _shortTermAttendanceCheckCount;}
		set{ _shortTermAttendanceCheckCount = value;}
	}
	public AttendanceShort shortTermAttendaceData {
		get { return _shortTermAttendaceData; }
	}
	public int shortTermTargetAttendanceCheckCount{ 
		get{ return _shortTermTargetAttendanceCheckCount;}
		set{ _shortTermTargetAttendanceCheckCount = value;}
	}
	// 초보유저 출석부 팝업 - 한번 이라도 노출 됬으면
	// 출석부 팝업을 닫을때 내 정보에 저장하여 처리
	public bool isNeedShowNewUserAttendance {
		get {
			// The cached value starts at -1 and Clear sets it back to -1; when
			// Global.IsInvalidValue flags it, the value is read from the ES2 user save, defaulting
			// to 0 when no file exists.
			if ( Global.IsInvalidValue( _isNeedShowNewUserAttendance ) ) {
				string loadpath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "isNeedShowNewUserAttendance" );
				_isNeedShowNewUserAttendance = ES2.Exists( loadpath ) ? ES2.Load<int>( loadpath ) : 0;
			}

			// Any nonzero stored value reads as true.
			return !( _isNeedShowNewUserAttendance == 0 );
		}
		set {
			int setValue = value == true ? 1 : 0;

			// 값이 변했을 때만
			if ( setValue == _isNeedShowNewUserAttendance )
				return;

			_isNeedShowNewUserAttendance = setValue;
			string savepath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "isNeedShowNewUserAttendance" );
			ES2.Save<int>( _isNeedShowNewUserAttendance, savepath );
		}
	}
	// 초보유저 출석부 현재 출석일수
	public int newUserAttendanceCheckCount
	{
		get { return _newUserAttendanceCheckCount; }
		set { _newUserAttendanceCheckCount = value; }
	}
	// 초보유저 출석부 정보
	public AttendanceShort newUserAttendanceData
	{
		get { return _newUserAttendanceData; }
	}
	public AttendanceShort shortTermTargetAttendanceData{
		get { return _shortTermTargetAttendanceData; }
	}
	public int attendanceTotalCount{ 
		get{ return _attendanceTotalCount;}
		set{ _attendanceTotalCount = value;}
	}

	public int pvpTotalWinCount {
		get { return _pvpTotalWinCount; }
		set { _pvpTotalWinCount = value; }
	}

	public int dbWinTotalCount {
		get { return _dbWinTotalCount; }
		set { _dbWinTotalCount = value; }
	}

	public int cashBeforePurchased
	{
		get { return _cashBeforePurchased; }
		set { _cashBeforePurchased = value; }
	}

	public int infinityFloorCount
	{
		get { return _infinityFloorCount; }
		set { _infinityFloorCount = value;}
	}

	public float remainOnlineTime
	{
		get { return _remainOnlineTime; }
		set {
			_remainOnlineTime = value;
			// Clamps negative values to zero; UpdateOnlineTime only ever adds to this total.
			if ( _remainOnlineTime < 0f )
				_remainOnlineTime = 0f;
		}
	}

	public bool isWorkingOnlineTime
	{
		get { return _isWorkingOnlineTime; }
		set {
			_isWorkingOnlineTime = value;
			// Switching on moves the baseline to now, so time spent while switched off is never
			// added.
			if ( _isWorkingOnlineTime )
				postCalcOnlineTime = GameRule.totalSecond;
		}
	}

	public List<int> onlineRewardList
	{
		get { return _onlineRewardList; }
	}
	
//===============================================================
	public void Clear(){
		_cash = 0;
		_cashJewelry = 0;
		_gold = 0;
		_cashgold = 0;
		_manaStone = 0;
		_coin = 0;
		_honorCoin = 0;
		_nickName = string.Empty;
		_isNewbieUser = false;
		_friendShipPoint = 0;
		_updataTimeStamina = 0f;		
		// These stamina fields are reset before SetStamina(0, 0); if that call passes its validity
		// guard, its else branch sets leftTimeUpdateStamina to 0 and stops recovery.
		leftTimeUpdateStamina = 9999f;	
		SetStamina( 0, 0 );
		SetNightmareStamina( 0, 0 );
		isRecoveringStamina = false;
		_myWord = string.Empty;
		coocooGiftList.Clear();
		// Back to the not-loaded marker, so the next read reloads the flag from the save file.
		_isNeedShowNewUserAttendance = -1;
		_accountRegisterTime = new DateTime();

// alchemy
		for ( int i = 0; i < alchemySetCount.Length; i++ )
		{
			alchemySetCount[i] = 0;
		}

		for ( int i = 0; i < maxAlchemySetCount.Length; i++ )
		{
			maxAlchemySetCount[i] = 0;
		}

// pakage level up
		for ( int i = 0; i < levelupPackageRewardReceived.Length; i++ )
		{
			levelupPackageRewardReceived[i] = 0;
		}

		remainOnlineTime = 0.0f;
		ClearOnlineRewardInfo();
	}

	//단기출석부 정보 셋팅
	public void SetShortAttendance( List<AttendanceShort> shortattendancelist )
	{
		// An empty or null list clears the eight-day and four-day books but leaves the new-user
		// book as it was.
		if ( shortattendancelist == null || shortattendancelist.Count <= 0 )
		{
			_shortTermAttendanceCheckCount = -1;
			_shortTermAttendaceData = null;

			_shortTermTargetAttendanceCheckCount = -1;
			_shortTermTargetAttendanceData = null;

			return;
		}
		
		for ( int shortattendanceindex = 0; shortattendanceindex < shortattendancelist.Count; shortattendanceindex++ )
		{
			if ( shortattendancelist[shortattendanceindex] == null )
				continue;

			// Entries with popup_code 3 go to the new-user book, and is_update raises its show
			// flag, which the setter persists; they skip the due_days switch below.
			if ( shortattendancelist[shortattendanceindex].popup_code == 3 )
			{
				if ( shortattendancelist[shortattendanceindex].is_update ) {
					isNeedShowNewUserAttendance = true;
				}

				_newUserAttendanceData = shortattendancelist[shortattendanceindex];
				_newUserAttendanceCheckCount = shortattendancelist[shortattendanceindex].now_count;

				continue;
			}
			
			// Other entries are routed by due_days; values matching neither case are ignored, and
			// a later entry of the same type overwrites an earlier one.
			ShortAttendanceType shortAttendanceType = ( ShortAttendanceType )shortattendancelist[shortattendanceindex].due_days;
			switch( shortAttendanceType )
			{
			case ShortAttendanceType.eightDayType:
				_shortTermAttendaceData = shortattendancelist[shortattendanceindex];
				_shortTermAttendanceCheckCount = shortattendancelist[shortattendanceindex].now_count;
				break;

			case ShortAttendanceType.fourDayType:
				_shortTermTargetAttendanceData = shortattendancelist[shortattendanceindex];
				_shortTermTargetAttendanceCheckCount = shortattendancelist[shortattendanceindex].now_count;
				break;

			}
		}
	}
	
	public void SetStamina( int stamina, int maxStamina )
	{
		// Rejects the whole update, including the recovery state, when either value fails
		// Global.IsInvalidValue.
		if ( Global.IsInvalidValue( stamina ) || Global.IsInvalidValue( maxStamina ) )
			return;

		this.stamina = stamina;
		this.maxStamina = maxStamina;
		
		if ( stamina < maxStamina )
		{
			// The countdown is refilled only when recovery was not already running, so a stamina
			// change mid-countdown keeps the time already waited.
			if ( !this.isRecoveringStamina )
				this.leftTimeUpdateStamina = this.updataTimeStamina;
			
			this.isRecoveringStamina = true;
			postCalcStaminaTime = GameRule.totalSecond;
		}
		else
		{
			this.isRecoveringStamina = false;
			// At or above max, the timer stops; UpdateStamina then returns early until stamina
			// drops again.
			this.leftTimeUpdateStamina = 0f;
		}
	}

	public void SetNightmareStamina( int stamina, int maxStamina )
	{
		if ( Global.IsInvalidValue( stamina ) || Global.IsInvalidValue( maxStamina ) )
			return;

		// Compares the old nightmareStamina with the new one, so this check must run before the
		// assignment below: a rise reaching max sets the lamp notify, and a drop resets it.
		if ( nightmareStamina < stamina && stamina >= maxStamina )
		{
			DungeonNightmareManager.instance.SetNightmareLampNotify( true );
		}
		else if ( nightmareStamina > stamina )
		{
			DungeonNightmareManager.instance.InitNightmareLampNotify();
		}

		this.nightmareStamina = stamina;
		this.maxNightmareStamina = maxStamina;
	}
	
	public void Update() {
		UpdateStamina();
		UpdateOnlineTime();
	}
	
	// [2015.05.07] 스태미나 업데이트
	public void UpdateStamina()
	{
		if ( !isRecoveringStamina )
			return;

		// Measures seconds since the last step and moves the baseline to now, so the elapsed time
		// is subtracted exactly once.
		double now = GameRule.totalSecond;
		float leftSec = Convert.ToSingle( now - postCalcStaminaTime );
		leftTimeUpdateStamina -= leftSec;
		postCalcStaminaTime = now;

		if (leftTimeUpdateStamina <= 0f) {
			// Carries the overshoot into the next interval: with an interval of 60, a countdown of
			// 10 and 75 seconds elapsed, it goes to -65 and -65 % 60 = -5, leaving 55. This relies
			// on updataTimeStamina being positive.
			leftTimeUpdateStamina = updataTimeStamina + leftTimeUpdateStamina % updataTimeStamina;

			// Whole intervals in this step, at least 1: 75 s gives 1, and 130 s gives 2.
			int recoverStamina = (int)( leftSec / updataTimeStamina );	// 경과한 시간 만큼 스태미나 회복하도록. 
			if ( recoverStamina <= 0 )
				recoverStamina = 1;

			int updataStamina = stamina + recoverStamina;
			// Recovery never exceeds maxStamina; reaching it makes SetStamina stop the timer.
			if ( updataStamina > maxStamina )
				updataStamina = maxStamina;				

			SetStamina( updataStamina, maxStamina );
			EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina, LordFlagParameter.None);
		}
	}

	// [2015.09.23] 플레이타임 계산
	private void UpdateOnlineTime()
	{
		if ( !isWorkingOnlineTime ) {
			return;
		}
		// Returns without moving postCalcOnlineTime, so time spent in other scenes is added at the
		// next step in Lobby or Dungeon.
		if ( (GameApp.instance == null)
			|| (GameApp.instance.gameSceneType != GameSceneType.Lobby && GameApp.instance.gameSceneType != GameSceneType.Dungeon) )
			return;

		double now = GameRule.totalSecond;
		float leftSec = Convert.ToSingle( now - postCalcOnlineTime );
		remainOnlineTime += leftSec;
		postCalcOnlineTime = now;
	}

	// [2015.05.07] 보석 패키지용 이벤트 코인 설정
	public bool SetEventCoin( int code, int count ){
		// Negative input returns false, which is the same result as an unchanged code.
		if( code < 0 ){
			return false;
		}

		if( count < 0 ){
			return false;
		}

		bool isChange = false;
		// Returns true when the code differs; the count is replaced either way.
		if( _eventCoinCode != code ){
			isChange = true;
		}

		_eventCoinCode = code;
		_eventCoin = count;
		
		return isChange;
	}

	public bool AddEventCoin( int code, int count ){
		if( code < 0 ){
			return false;
		}

		if( count < 0 ){
			return false;
		}
		bool isChange = false;
		// A new code drops the old coins before adding: with code 5 holding 10, AddEventCoin(7, 3)
		// gives 3 and returns true, then AddEventCoin(7, 2) gives 5 and returns false.
		if( _eventCoinCode != code ){
			isChange = true;
			_eventCoin = 0;
		}

		_eventCoinCode = code;
		_eventCoin = _eventCoin + count;
		
		return isChange;
	}
	//===============================================================
	// enhance
	public void SetAlcemySetCount( int equipGrade, int count ) {
		// Grades outside 1 to 5 are ignored here and read as 0 in the getters.
		if ( equipGrade < 1 || 5 < equipGrade )
			return;

		alchemySetCount[ equipGrade - 1 ] = count;
	}

	public int GetAlcemySetCount( int equipGrade ) {
		if ( equipGrade < 1 || 5 < equipGrade )
			return 0;

		return alchemySetCount[equipGrade - 1];
	}

	public void SetMaxAlcemySetCount( int equipGrade, int count ) {
		if ( equipGrade < 1 || 5 < equipGrade )
			return;

		maxAlchemySetCount[ equipGrade - 1 ] = count;
	}

	public int GetMaxAlcemySetCount( int equipGrade ) {
		if ( equipGrade < 1 || 5 < equipGrade )
			return 0;
	
		return maxAlchemySetCount[ equipGrade - 1 ];
	}

	public void SetLevelupPackageRewardReceived( int level )
	{
		for ( int i = 0; i < levelupPackageRewardReceived.Length; i++ )
		{
			// A level already recorded returns early, and no notifications are sent.
			if ( levelupPackageRewardReceived[i] == level ) {
				return;
			}

			// The level is stored in the first empty slot; if all six are taken, nothing is stored
			// but the notifications below still fire.
			if ( levelupPackageRewardReceived[i] == 0 )
			{
				levelupPackageRewardReceived[i] = level;
				break;
			}
		}

		EventGenerator.instance.UpdateMenuNotify( MenuNotifyType.ShowNewbieShop, true );
		EventGenerator.instance.UpdateLevelUpPackageMenuNotify();
	}

	public bool IsLevelupPackageRewardReceived( int level )
	{
		// Level 0 or less is rejected, because 0 marks empty slots and would otherwise match them.
		if ( level <= 0 )
			return false;

		for ( int i = 0; i < levelupPackageRewardReceived.Length; i++ )
		{
			if ( levelupPackageRewardReceived[i] == level ) {
				return true;
			}
		}

		return false;
	}

	public bool IsCoocooGiftAvailable()
	{
		if ( coocooGiftList == null )
			return false;

		for( int i = 0; i < coocooGiftList.Count; i ++ )
		{
			if ( coocooGiftList[i].remainCount > 0 )
				return true;
		}

		return false;
	}

	public bool IsCoocooGiftPurchasedAll()
	{
		if ( coocooGiftList == null )
			return false;

		// True only when the list has exactly one entry per DailyCoocooList item and every entry
		// has remainCount above 0.
		if ( coocooGiftList.Count != GameDefs.DailyCoocooList.Count )
			return false;

		int conut = 0;

		for( int i = 0; i < GameDefs.DailyCoocooList.Count; i ++ )
		{
			if ( coocooGiftList[i].remainCount > 0 ) {
				conut ++;
			}
		}

		if ( conut == coocooGiftList.Count ) {
			return true;
		}

		return false;
	}

	public bool IsCoocooGiftRenewable()
	{
		if ( coocooGiftList == null ) {
			return false;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			// A remaining count of 1 to 3 is the same range that GetCoocooGiftState reports as
			// Renewable.
			if (coocooGiftList[i].remainCount > 0 && coocooGiftList[i].remainCount <= 3) {
				return true;
			}
		}

		return false;
	}

	public int GetCoocooGiftRemainCount( MonthlyDeliveryType monthlyDeliveryType )
	{
		if ( coocooGiftList == null ) {
			return -1;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			// Returns the first entry of that type, or -1 when there is none; GetCoocooGiftState
			// treats -1 as None.
			if (coocooGiftList[i].coocooGiftType == monthlyDeliveryType) {
				return coocooGiftList[i].remainCount;
			}
		}

		return -1;
	}

	public bool GetCoocooGiftToastRequested( MonthlyDeliveryType coocooGiftType )
	{
		if ( coocooGiftList == null ) {
			return false;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			if (coocooGiftList[i].coocooGiftType == coocooGiftType) {
				return coocooGiftList[i].toastRequested;
			}
		}

		return false;
	}

	public void SetCoocooGiftToastRequested( MonthlyDeliveryType coocooGiftType, bool toastRequested )
	{
		if ( coocooGiftList == null ) {
			return;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			if (coocooGiftList[i].coocooGiftType == coocooGiftType) {
				coocooGiftList[i].toastRequested = toastRequested;
				return;
			}
		}
	}

	public void DisableAllCoocooGiftToastRequested()
	{
		if ( coocooGiftList == null ) {
			return;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			coocooGiftList[i].toastRequested = false;
		}
	}

	public MonthlyDeliveryType GetCoocooGiftToastRequestedType()
	{
		int requestedCount = 0;
		MonthlyDeliveryType requestedType = MonthlyDeliveryType.None;
		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			// Counts the flagged entries and keeps the type of the last one found.
			if (GetCoocooGiftToastRequested(coocooGiftList[i].coocooGiftType)) {
				requestedCount ++;
				requestedType = coocooGiftList[i].coocooGiftType;
			}
		}

		// With none flagged this returns None, and with one it returns that type.
		if (requestedCount <= 0 || requestedCount == 1) {
			return requestedType;
		}
		else {
			// Sorts copies, so the order of the live coocooGiftList is not changed.
			List<CoocooGiftData> tempList = new List<CoocooGiftData>();
			for (int i = 0; i < coocooGiftList.Count; i ++)
			{
				tempList.Add(coocooGiftList[i].CopyData());
			}

			// Orders by remainCount ascending, then by enum value, over every entry, flagged or
			// not, and returns the first.
			tempList.Sort(
				(a, b) => {
					if (a.remainCount != b.remainCount) {
						return a.remainCount.CompareTo(b.remainCount);
					}
					else {
						return ((int)a.coocooGiftType).CompareTo((int)b.coocooGiftType);
					}
				}
			);

			return tempList[0].coocooGiftType;
		}
	}

	public System.DateTime GetCoocooGiftStartDate( MonthlyDeliveryType coocooGiftType )
	{
		if ( coocooGiftList == null ) {
			return DateTime.MinValue;
		}

		for (int i = 0; i < coocooGiftList.Count; i ++)
		{
			if (coocooGiftList[i].coocooGiftType == coocooGiftType) {
				return coocooGiftList[i].startDate;
			}
		}

		return DateTime.MinValue;
	}

	public void SetCoocooGiftData( MonthlyDeliveryType coocooGiftType, int remainCount, DateTime startDate, bool requested )
	{
		CoocooGiftData coocooGiftData = null;
		if (coocooGiftList == null) {
			coocooGiftList = new List<CoocooGiftData>();
		}
		else {
			// Upserts by type: an existing entry has all its fields overwritten, and otherwise a
			// new one is appended.
			coocooGiftData = coocooGiftList.Find(e => e.coocooGiftType == coocooGiftType);
		}

		if (coocooGiftData == null) {
			coocooGiftData = new CoocooGiftData(coocooGiftType, remainCount, startDate, requested);
			coocooGiftList.Add (coocooGiftData);
		}
		else {
			coocooGiftData.coocooGiftType = coocooGiftType;
			coocooGiftData.remainCount = remainCount;
			coocooGiftData.toastRequested = requested;
			coocooGiftData.startDate = startDate;
		}
	}

	public CoocooGiftState GetCoocooGiftState( MonthlyDeliveryType coocooGiftType )
	{
		int remainCount = GetCoocooGiftRemainCount( coocooGiftType );

		CoocooGiftState cGiftState = CoocooGiftState.None;
		// A count of 0 or less, including -1 for a missing type, is None; 1 to 3 is Renewable;
		// above 3 is Subscribed.
		if( remainCount <= 0 )
			cGiftState = CoocooGiftState.None;
		else if( remainCount > 0 && remainCount <= 3 )
			cGiftState = CoocooGiftState.Renewable;
		else
			cGiftState = CoocooGiftState.Subscribed;

		return cGiftState;
	}

	public void ClearOnlineRewardInfo()
	{
		_onlineRewardList.Clear();
	}
	
	public int UpdateOnlineReward( OnlineRewardInfo onlineRewardInfo ) {
		// Returns -1 when the info is not a reward or that time is already recorded; otherwise it
		// records the time and returns it.
		if ( !onlineRewardInfo.is_reward )
			return -1;
		
		for ( int i = 0; i < _onlineRewardList.Count; i++ ) {
			if ( _onlineRewardList[ i ] == onlineRewardInfo.time ) {
				return -1;
			}
		}
		
		_onlineRewardList.Add( onlineRewardInfo.time );

		return onlineRewardInfo.time;
	}

	public int GetLastOnlineRewardTime()
	{
		// Returns the largest claimed time, or 0 when nothing has been claimed.
		int time = 0;

		for ( int i = 0; i < _onlineRewardList.Count; i++ ) {
			if ( time < _onlineRewardList[ i ] ) {
				time = _onlineRewardList[ i ];
			}
		}

		return time;
	}

	public float GetLeftNextOnlineReward() {
		// Returns 0 once the claimed count reaches the reward table's length.
		if ( _onlineRewardList.Count >= OnlineRewardManager.instance.data.Length )
			return 0;
		
		// This assumes rewards are claimed in table order, since the claimed count selects the
		// next entry.
		OnlineReward reward = OnlineRewardManager.instance.data[ _onlineRewardList.Count ];
		
		// The reward time is in minutes and the accumulated time in seconds: a 10-minute reward
		// with 450 s played leaves 600 - 450 = 150.
		float leftTime = ( float )reward.time * 60f - remainOnlineTime;
		if ( leftTime < 0f )
			leftTime = 0f;
		
		return leftTime;
	}

	public bool IsRewardedOnlineRewardTime( int rewardTime )
	{
		for (int i = 0; i < _onlineRewardList.Count; i ++)
		{
			if (rewardTime == _onlineRewardList[i]) {
				return true;
			}
		}

		return false;
	}
}

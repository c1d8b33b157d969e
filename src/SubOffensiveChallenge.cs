/*
 * Judges offensive-challenge sub-missions against the player's own non-mercenary characters.
 * OFFENSIVE_NODAMAGE fails when a tracked player is missing, dropped out or below max HP at a
 * camp's turn end. OFFENSIVE_NODIED fails on a tracked player's death, and OFFENSIVE_ATTACKDEFAULT
 * fails on a tracked player's skill use. OnRegOfMember builds the tracked list from spawns.
 * UnSuccessfulMission reports an instant fail through ClearSubMission, and RemoveEvent detaches.
 * Any type still pending at game end succeeds.
 */
using System.Collections.Generic;

using Game;
using Common;

public class SubOffensiveChallenge : GameMissionEvent 
{
	public SubOffensiveChallenge() : base() {}

	public override void Setup()
	{
		base.Setup();
		
		// 미션 완료상태일때 등록이벤트 다시는안한다.
		if( _missionStatus != MissionStatus.Unconfirmed ) return;
		
		// Each handler is removed before it is added, so a second Setup does not duplicate
		// handlers.
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
		
		GameStage.instance.OnEndGameEvent -= OnEndGame;
		GameStage.instance.OnEndGameEvent += OnEndGame;

		switch( _subMissionType )
		{
		// NODAMAGE is judged at each camp turn end; every type succeeds at game end unless
		// it failed earlier.
		case MISSIONTYPE.OFFENSIVE_NODAMAGE :
			GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
			GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;
			break;
			
		case MISSIONTYPE.OFFENSIVE_NODIED :
		case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT :
			break;
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	protected override void OnCampEndTurn( GameCampType campType,int turnNo )
	{
		// Runs after each camp's turn, not only the player's. The first missing, dropped-out or
		// damaged tracked player fails the mission. Example: 99 of 100 HP at the end of the enemy
		// turn fails it.
		for( int i = 0 ; i < regChrList.Count ; i ++ )
		{
			if( regChrList[i] == null )
			{
				UnSuccessfulMission();
				break;
			} 
			
			if( regChrList[i].DropOut )
			{
				UnSuccessfulMission();
				break;
			} 

			if( regChrList[i].stats.hp < regChrList[i].stats.maxHp )
			{
				UnSuccessfulMission();
				break;
			} 
		}
	}
	
	protected override void OnEndGame()
	{
		base.OnEndGame();
		
		switch( _subMissionType )
		{
		// The status guard in SuccessfulMission keeps an earlier failure in place.
		case MISSIONTYPE.OFFENSIVE_NODAMAGE : SuccessfulMission(); break;
		case MISSIONTYPE.OFFENSIVE_NODIED : SuccessfulMission(); break;
		case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT : SuccessfulMission(); break;
		}
	}
	
	public override void StartGame()
	{
	}
	
	protected override void SuccessfulMission()
	{
		// Only a pending mission changes state. Every later call returns here.
		if( missionStatus != MissionStatus.Unconfirmed ) return;
		
		_missionStatus = MissionStatus.Succeeded;
		// ClearSubMission(true) returns at once, so success only sets the status and detaches.
		ClearSubMission(true);
		
		RemoveEvent();
	}
	
	protected override void UnSuccessfulMission()
	{
		if( missionStatus != MissionStatus.Unconfirmed ) return;
		
		_missionStatus = MissionStatus.Failed;
		ClearSubMission(false);
		
		RemoveEvent();
	}
	
	private void OnRegOfMember( StageObjectType objetype, Character chr )
	{
		if( chr == null ) return;
		
		if( chr.DropOut ) return;
		
		// Only non-mercenary Player objects are tracked. Monsters and tagged mercenaries never
		// affect the result.
		if( chr as Player == null ) return;

		if(IsMercenary(chr)) return;
		
		if( _subMissionType == MISSIONTYPE.OFFENSIVE_NODIED ) 
		{
			chr.OnDieEvent -= OnDieEvent;
			chr.OnDieEvent += OnDieEvent;
		}else if( _subMissionType == MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT ) 
		{
			Player player = chr as Player;
			// Any skill use raised by this event fails ATTACKDEFAULT at once, through
			// OnNotDefaultSkill.
			player.OnSkillUseEvent -= OnNotDefaultSkill;
			player.OnSkillUseEvent += OnNotDefaultSkill;
		}
		
		// The list is created lazily. Every accepted player goes into it, whatever the type, and
		// is later checked by OnCampEndTurn.
		if( regChrList == null ) regChrList = new List<Character>();
		regChrList.Add(chr);
	}
	
	bool IsMercenary( Character player )
	{
		// A mercenary is recognised only by the literal tag "MercenaryTag".
		if( player.gametag.IsEqualTagName("MercenaryTag") ) return true;
		
		return false;
	}

	private void OnNotDefaultSkill()
	{
		UnSuccessfulMission();
	}
	
	void OnDieEvent( Character chr )
	{
		UnSuccessfulMission();
	}
	
	protected override void RemoveEvent()
	{
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
		
		if( regChrList != null )
		{
			// Runs from the end of the list back to index 0, so RemoveAt never skips an entry. The
			// death handler is detached from the non-null ones.
			for( int i = regChrList.Count - 1 ; i >= 0 ; i--)
			{
				if( regChrList[i] != null ) regChrList[i].OnDieEvent -= OnDieEvent;	
				regChrList.RemoveAt(i);
			}
		}
		
		base.RemoveEvent();
	}
	
	public override void OnSaveData( ref string savedata )
	{
		// seriasdata ( index, MissionType, Tag name, max Limmit Turn )
		savedata = string.Format( "{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn );
	}
	
	public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false) 
	{
		// The returned index is where this class's fields begin, after those read by the base.
		int splitIdx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);
		
		// subIndex
		subContentsIdx = int.Parse( splitedDatas[splitIdx++] );
		_subMissionType = GetMissionTypeOfString( splitedDatas[splitIdx++] );
		amenableTagName = splitedDatas[splitIdx++];
		maxLimitTurn = GetChangedMaxTurn( int.Parse( splitedDatas[splitIdx++] ) );
		
		InitSubContents();
		
		return splitIdx;
	}
	
	protected override void InitSubContents()
	{
		base.InitSubContents();
		
		switch( _subMissionType )
		{
		case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT : break;
		case MISSIONTYPE.OFFENSIVE_NODAMAGE : break;
		case MISSIONTYPE.OFFENSIVE_NODIED : break;
		}
	}
	
	public override int GetSubMissionLimitTurn()
	{
		return -1;
	}
	
	protected override void ClearSubMission(bool isSuccess)
	{
		// Only failures reach missionMgr, as an instant sub-mission fail.
		if( isSuccess ) return;
		
		missionMgr.CheckInstantlyFailSubMission( mainSubType, subMissionType, 
		                                         isSuccess, missonName );
	}
	
	public override string SerializeAsCsv()
	{
		string serializedDatas = string.Empty;
		
		OnSaveData( ref serializedDatas );
		// The status is appended as a fifth slash-separated field.
		serializedDatas += string.Format( "/{0}", _missionStatus );
		
		return serializedDatas;
	}
	
	public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex) 
	{
		int splitIdx = OnLoadSubData( serializedDatas, slotIndex, false );
		
		// The status is parsed case-insensitively from the field right after the ones
		// OnLoadSubData consumed.
		_missionStatus = (MissionStatus)System.Enum.Parse( typeof( MissionStatus ), serializedDatas[splitIdx++], true );
	}
}

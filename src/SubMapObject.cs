/*
 * Judges map-object sub-missions, either protecting or destroying map objects that carry
 * amenableTagName, and reports the result as main-mission completion. Setup subscribes spawn,
 * end-game and camp turn-end handlers. OnRegOfMember attaches a death handler to each matching map
 * object. Deaths, the turn limit and the end of the game then route into SuccessfulMission or
 * UnSuccessfulMission, which fix the status once and detach through RemoveEvent. In a Defense
 * stage, a failure is recorded as a success.
 */
using System.Collections.Generic;

using Game;
using Common;

public class SubMapObject : GameMissionEvent 
{
	public SubMapObject() : base() {}
	
	/// <summary>
	/// No completed-status guard here, so the handlers are attached even when a status was already
	/// set.
	/// </summary>
	public override void Setup()
	{
		base.Setup();
		
		GameStage.instance.OnEndGameEvent -= OnEndGame;
		GameStage.instance.OnEndGameEvent += OnEndGame;
		
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

		switch( subMissionType )
		{
			case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET :
			case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET :
				GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
				GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;
				break;
		}

		// KillMissionEvent를 클리어 하고
		// 미션 외적으로 죽는 케릭터에 의한 fail처리.
		if(subMissionType == MISSIONTYPE.MAPOBJECT_DESTROY_TARGET)
			missionMgr.RemoveMainMissionKillEvent();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void OnCampEndTurn( GameCampType campType, int turnNo )
	{
		// PROTECT succeeds at the end of Player0's turn once the limit is reached. DESTROY fails
		// at the end of Opponent0's turn once the limit is reached.
		switch( subMissionType )
		{
			// 설정턴 수 시점 팀전체 살아 있을때 성공
			case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET :
				if( campType == GameCampType.Player0 && IsLimitTurn(turnNo, maxLimitTurn) ) SuccessfulMission();
				break;
			case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET :
				if( campType == GameCampType.Opponent0 && IsLimitTurn(turnNo,maxLimitTurn) ) UnSuccessfulMission();
				break;
		}
	}

	protected override void OnEndGame()
	{
		base.OnEndGame();

		switch( subMissionType )
		{
			// A game ending while the mission is still pending gives PROTECT a success and DESTROY
			// a failure.
			case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET : SuccessfulMission(); break;
			case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET : UnSuccessfulMission(); break;
		}
	}

	public override void StartGame()
	{
	}

	protected override void SuccessfulMission()
	{
		if( missionStatus != MissionStatus.Unconfirmed ) return;

		_missionStatus = MissionStatus.Succeeded;
		// Success is reported as main-mission completion with MISSIONTYPE.NONE, not as a
		// sub-mission.
		missionMgr.CheckCompletedMission( MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, 
		                                  true, missonName );

		// ClearSubMission(true) returns immediately, so this call has no effect beyond its guard.
		if( GameStage.instance.stageType == GameStageType.Defense )
			ClearSubMission(true);

		RemoveEvent();
	}

	protected override void UnSuccessfulMission()
	{
		if( missionStatus != MissionStatus.Unconfirmed ) return;

		// In Defense stages, failure is recorded and reported exactly as a success.
		if( GameStage.instance.stageType == GameStageType.Defense )
		{
			_missionStatus = MissionStatus.Succeeded;
			missionMgr.CheckCompletedMission( MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, 
		    	                              true, missonName );

			ClearSubMission(true);

			RemoveEvent();
		}
		else
		{
			_missionStatus = MissionStatus.Failed;
			ClearSubMission(false);

			RemoveEvent();
		}

	}

	/// <summary>
	/// Called on each registered object's death. Example: with 3 tagged objects registered,
	/// regCount goes 3→2→1→0, and the third death completes DESTROY. For PROTECT, the first death
	/// fails the mission.
	/// </summary>
	void OnDestoryObject( Character chr )
	{
		amenableCount++;
		regCount--;

		switch( subMissionType )
		{
		case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET : UnSuccessfulMission(); break;
				
		case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET : if( regCount <= 0 ) SuccessfulMission(); break;		                
		}
	}

	private void OnRegOfMember( StageObjectType objetype, Character chr )
	{
		// Only live map objects are considered. The tag check below filters them further.
		if( chr == null || chr as MapObject == null ) return;
		
		if( chr != null && chr.DropOut ) return;

		if( regChrList == null ) regChrList = new List<Character>();

		switch( subMissionType )
		{
		case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET : 
		case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET :
			if( chr.gametag.IsEqualTagName(amenableTagName) )
			{
				chr.OnDieEvent -= OnDestoryObject;
				chr.OnDieEvent += OnDestoryObject;

				// regCount counts live targets. regChrList keeps references so that RemoveEvent
				// can detach.
				regCount++;
				regChrList.Add(chr);
			}
			break;
		}
	}

	protected override void RemoveEvent()
	{
		GameStage.instance.OnEndGameEvent -= OnEndGame;
		GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;

		if( regChrList != null )
		{
			for( int i = regChrList.Count - 1 ; i >= 0 ; i-- )
			{
				// Null or dropped-out entries are skipped and stay in the list. Only live entries
				// are detached and removed.
				if( regChrList[i] == null ) continue;
				if( regChrList[i].DropOut ) continue;

				regChrList[i].OnDieEvent -= OnDestoryObject;
				regChrList.RemoveAt(i);
			}
		}
		
		base.RemoveEvent();
	}

	public override void OnSaveData( ref string savedata )
	{
		// Fields in the order OnLoadSubData reads them: index/type/tag/maxLimitTurn.
		savedata = string.Format( "{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn );
	}
	
	public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false) 
	{
		// The base consumes its own fields first and returns the index of the next one.
		int splitIdx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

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

		// An empty name is left as is, so Replace is never applied to it.
		if( string.IsNullOrEmpty(missonName) ) return;

		switch( _subMissionType )
		{
		case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET : missonName = missonName.Replace("Tag", amenableTagName); break;
		case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET : missonName = missonName.Replace("Tag",amenableTagName); break;
		}
	}

	public override int GetSubMissionLimitTurn()
	{
		return base.GetSubMissionLimitTurn();
	}

	protected override void ClearSubMission(bool isSuccess)
	{
		// Only failures are reported, as an instant sub-mission fail.
		if( isSuccess ) return;
		
		missionMgr.CheckInstantlyFailSubMission( mainSubType, subMissionType,
		                                         isSuccess, missonName );
	}
}

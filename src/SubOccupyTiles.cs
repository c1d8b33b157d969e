/*
 * Judges tile-occupation sub-missions and reports the result as main-mission completion. For
 * OCCUPY_ALL_PLACETILE, each registered character's tile-trigger end turn claims occupation tiles
 * for its side, and the mission succeeds once the map says players hold all of them. For
 * OCCUPY_TILE_ENEMY_PLAYERWIN, any registered character's turn end checks whether a tagged
 * opponent stands on a "place" tile; that is a success, and a tagged character's death is a
 * failure. Reaching the turn limit on the opponent's turn fails either type. Success and failure
 * set the status once and detach through RemoveEvent.
 */
using System.Collections.Generic;

using Game;
using Common;

public class SubOccupyTiles : GameMissionEvent 
{
	public SubOccupyTiles() : base() {}

	public override void Setup()
	{
		base.Setup();

		// 미션 완료상태일때 등록이벤트 다시는안한다.
		if( _missionStatus != MissionStatus.Unconfirmed ) return;

		// Each handler is removed before it is added, so repeated Setup calls leave a single
		// subscription.
		GameStage.instance.OnEndGameEvent       -= OnEndGame;
		GameStage.instance.OnEndGameEvent       += OnEndGame;

		GameStage.instance.OnRegisterSpawnMemberEvent   -= OnRegOfMember;
		GameStage.instance.OnRegisterSpawnMemberEvent   += OnRegOfMember;

		GameStage.instance.OnCampEndTurnEvent           -= OnCampEndTurn;
		GameStage.instance.OnCampEndTurnEvent 	        += OnCampEndTurn;

		// KillMissionEvent를 클리어 하고
		// 미션 외적으로 죽는 케릭터에 의한 fail처리.
		missionMgr.RemoveMainMissionKillEvent();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void OnEndGame()
	{
		// Adds no end-game outcome. The result comes only from turn, tile and death handlers.
		base.OnEndGame();
	}

	public override void StartGame()
	{
	}

	protected override void SuccessfulMission()
	{
		// The status guard makes the first outcome final. Later triggers return here.
		if( _missionStatus != MissionStatus.Unconfirmed ) return;

		_missionStatus = MissionStatus.Succeeded;
		// Unlike the other sub-missions, success and failure here are both reported as
		// main-mission completion, with true or false.
		missionMgr.CheckCompletedMission( MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE,
										  true, missonName );

		RemoveEvent();
	}

	protected override void UnSuccessfulMission()
	{
		if( _missionStatus != MissionStatus.Unconfirmed ) return;

		_missionStatus = MissionStatus.Failed;
		missionMgr.CheckCompletedMission( MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, 
										  false, missonName );

		RemoveEvent();
	}

	private void OnRegOfMember( StageObjectType objetype, Character chr )
	{
		if( chr == null ) return; 

		if( chr.DropOut ) return;

		switch( _subMissionType )
		{
		case MISSIONTYPE.OCCUPY_ALL_PLACETILE :
			// Only players and monsters are hooked, so the tile check runs for both sides.
			if( chr.characterType == CharacterType.Player || chr.characterType == CharacterType.Monster )
			{
				chr.OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
				chr.OnTileTriggerEndTurnEvent += OnAscertainOnSpot;

				if( regChrList == null ) regChrList = new List<Character>();
				regChrList.Add(chr);
			}
			break;

		case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN :
			if( chr.characterType == CharacterType.Player || chr.characterType == CharacterType.Monster )
			{
				// Every registered player or monster triggers the position check at its turn end.
				// Only the tagged ones get the death handler.
				chr.OnEndTurnEvent -= OnEndTurnCharacter;
				chr.OnEndTurnEvent += OnEndTurnCharacter;

				if( chr.gametag.IsEqualTagName(amenableTagName) )
				{
					chr.OnDieEvent -= OnDieChracter;
					chr.OnDieEvent += OnDieChracter;
				}

				if( regChrList == null ) regChrList = new List<Character>();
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
				// Only the tile-trigger handler is detached here. Backward iteration keeps
				// RemoveAt from skipping entries.
				if( regChrList[i] != null ) regChrList[i].OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
				regChrList.RemoveAt(i);
			}
		}

		base.RemoveEvent();
	}

	protected override void OnCampEndTurn( GameCampType campType, int turnNo )
	{
		// 턴확인이 적군이고, 제환삼이 턴수에 도달했는가.
		if( campType == GameCampType.Opponent0 && IsLimitTurn(turnNo,maxLimitTurn) )
		{
			// The turn control state and the fail message are set before the status changes.
			GameStage.instance.turnController.SetTurnControl( TurnControlState.WaitMemberEndTurnForEvent );
			missionMgr.SetMissionMessage( StringTableManager.GetString(BattleString.TurnOverMissionFail) );

			UnSuccessfulMission();
		}
	}

	// 적군이 죽는다.
	private void OnDieChracter( Character diedCharacter )
	{
		// The death of any character carrying the tag fails the mission at once.
		UnSuccessfulMission();
	}

	// 종료턴.
	private void OnEndTurnCharacter()
	{
		switch( _subMissionType )
		{
		case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN :
			// Scans the whole opponent camp, not just the character that ended its turn. The first
			// tagged member found on a tile whose gameTag is "place" completes the mission.
			foreach( Character member in GameStage.instance.opponentCamp )
			{
				// amenableTagName에 해당하는 캐릭터가 타일태그 place에 있는지 체크.
				if( member.gametag.IsEqualTagName(amenableTagName) && 
					string.Equals(member.assets.tile.gameTag,"place" ) )
				{
					SuccessfulMission();
					break;
				}
			}
			break;
		}
	}

	// 모든 맵 태그가 plauer로 바뀌는 턴 체크.
	private void OnAscertainOnSpot( Character character )
	{
		if( character == null ) return; 

		if( character.DropOut ) return;
		
		GameMapTile tile = character.assets.tile;
		CharacterType charType = character.characterType;
		
		switch( _subMissionType )
		{
		case MISSIONTYPE.OCCUPY_ALL_PLACETILE :

			// Only occupation tiles change owner, and only when the owner differs. Players and
			// NightmareNPCPlayer claim for Player0; any other type claims for Opponent0.
			if( tile.forOccupation )
			{
				if( charType == CharacterType.Player )
				{
					if( tile.occupyType != GameCampType.Player0 ) tile.SetOccupyType( GameCampType.Player0 );
				}else if( charType == CharacterType.NightmareNPCPlayer )
				{
					if( tile.occupyType != GameCampType.Player0 ) tile.SetOccupyType( GameCampType.Player0 );
				}
				else
				{
					if( tile.occupyType != GameCampType.Opponent0 ) tile.SetOccupyType( GameCampType.Opponent0 );
				}
			}


			// Checked on every trigger, even when the tile is not an occupation tile.
			if( GameStage.currentMap.IsWholeOccupyTilePlayers() )
			{
				SuccessfulMission();
			}
			break;
		}
	}

	public override void OnSaveData( ref string savedata )
	{
		switch( _subMissionType )
		{
		// The ALL_PLACETILE type always saves the tag "place", overwriting the field. The other
		// type saves the loaded tag.
		case MISSIONTYPE.OCCUPY_ALL_PLACETILE : amenableTagName = "place"; break;
		case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN : break;
		}

		savedata = string.Format( "{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn );
	}
	
	/// <summary>
	/// The four fields are read in the order that OnSaveData writes them, after the base's own
	/// fields.
	/// </summary>
	public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false) 
	{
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
		
		// Gives a fallback name only when the base left it null or empty.
		if( string.IsNullOrEmpty(missonName) )
		{
			switch( _subMissionType )
			{
			case MISSIONTYPE.OCCUPY_ALL_PLACETILE : missonName = "No String Data"; break;
			case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN : missonName = "No String Data"; break;
			}
		}
	}

	protected override void ClearSubMission(bool isSuccess)
	{
		base.ClearSubMission(isSuccess);
	}

	public override string SerializeAsCsv()
	{
		string serializedDatas = string.Empty;
		
		OnSaveData( ref serializedDatas );
		// The status follows as the fifth slash-separated field, which DeserializeAsCsv reads
		// back.
		serializedDatas += string.Format( "/{0}", _missionStatus );
		
		return serializedDatas;
	}
	
	public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex) 
	{
		int splitIdx = OnLoadSubData( serializedDatas, slotIndex, false );
		
		// Case-insensitive parse of the field right after those consumed by OnLoadSubData.
		_missionStatus = (MissionStatus)System.Enum.Parse( typeof( MissionStatus ), serializedDatas[splitIdx++], true );
	}
}

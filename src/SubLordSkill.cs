/*
 * Judges one lord-skill sub-mission, chosen by its type, from lord-skill GUI events, monster
 * spawns and deaths, and the end of the game. Setup subscribes the handlers. OnActiveSkill and
 * DelayResetUseLordSkill raise and clear IsUseLordSkill, and the death and end-game handlers read
 * that flag to pick the outcome. SuccessfulMission or UnSuccessfulMission then fixes the status
 * once and detaches everything through RemoveEvent. The state is saved and loaded as a
 * slash-separated record with four fields, and the status is appended at the end.
 */
using System.Collections;
using System.Collections.Generic;

using Game;
using Common;

public class SubLordSkill : GameMissionEvent
{
	/// <summary>
	/// Private and never reassigned in the shown code, so it stays 0. In EPICMONSTER, amenableCount
	/// after the increment is at least 1, which is already &gt;= 0, so the first counted death
	/// meets the target.
	/// </summary>
	private int killTargets = 0; // 허들로 빌 일이없겠지만 만에하나 몇개 잡아야 되는지 체크해야할까봐....준비만해둠


	/// <summary>
	/// Set by OnActiveSkill when the skill executes and cleared by DelayResetUseLordSkill. The
	/// death handler and OnEndGame read it to decide the result.
	/// </summary>
	private bool IsUseLordSkill = false;

	private LordSkillGUI resLordSkillGUI;


	public SubLordSkill() : base()
	{
	}

	/// <summary>
	/// Each handler is removed before it is added, so calling Setup again never double-subscribes.
	/// </summary>
	public override void Setup()
	{
		base.Setup();

		// 미션 완료상태일때 등록이벤트 다시는안한다.
		if( _missionStatus != MissionStatus.Unconfirmed ) return;

		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

		GameStage.instance.OnEndGameEvent -= OnEndGame;
		GameStage.instance.OnEndGameEvent += OnEndGame;

		// All three mission types subscribe to this window, and ClearSubMission and OnDieEvent
		// later unsubscribe through the same reference.
		resLordSkillGUI = GUIManager.instance.GetWindow( WindowType.LordSkillGUI ) as LordSkillGUI;

		switch( _subMissionType )
		{
		case MISSIONTYPE.LORDSKILL_CANNOTUSE:
			resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
			resLordSkillGUI.OnLordSkillExecute += OnActiveSkill;
			break;

		case MISSIONTYPE.LORDSKILL_EPICMONSTER:
		case MISSIONTYPE.LORDSKILL_LASTMONSTER:
			resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
			resLordSkillGUI.OnLordSkillExecute += OnActiveSkill;
			resLordSkillGUI.OnLordSkillEnd -= OnEndLordSkill;
			resLordSkillGUI.OnLordSkillEnd += OnEndLordSkill;
			break;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void OnEndLordSkill()
	{
		// Coroutine, so the LASTMONSTER reset can wait without blocking the frame.
		StartCoroutine( DelayResetUseLordSkill() );
	}

	IEnumerator DelayResetUseLordSkill()
	{
		// Other types lose the flag as soon as the skill ends. LASTMONSTER keeps it for 4 more
		// seconds, so a last monster that dies just after the skill's end event still counts as
		// killed by the skill.
		if( this._subMissionType != MISSIONTYPE.LORDSKILL_LASTMONSTER ) IsUseLordSkill = false;
		yield return new UnityEngine.WaitForSeconds( 4f );
		IsUseLordSkill = false;
	}

	private void OnActiveSkill()
	{
		// CANNOTUSE fails on the first use and unsubscribes right away. The other two only record
		// the use for OnDieEvent.
		switch( _subMissionType )
		{
		case MISSIONTYPE.LORDSKILL_CANNOTUSE:
			IsUseLordSkill = true;
			resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
			UnSuccessfulMission();
			break;

		case MISSIONTYPE.LORDSKILL_EPICMONSTER:
			IsUseLordSkill = true;
			break;

		case MISSIONTYPE.LORDSKILL_LASTMONSTER:
			IsUseLordSkill = true;
			break;
		}
	}

	protected override void OnCampEndTurn( GameCampType campType,int turnNo )
	{
	}

	protected override void OnEndGame()
	{
		base.OnEndGame();

		// CANNOTUSE reaching the end without a skill use succeeds. EPICMONSTER still pending at
		// the end fails. LASTMONSTER fails only when the flag is down; otherwise its result is
		// left to OnDieEvent.
		switch( _subMissionType )
		{
		case MISSIONTYPE.LORDSKILL_CANNOTUSE:
			SuccessfulMission();
			break;
		case MISSIONTYPE.LORDSKILL_EPICMONSTER: 
			UnSuccessfulMission();
			break;
		case MISSIONTYPE.LORDSKILL_LASTMONSTER:
			if( !IsUseLordSkill ) UnSuccessfulMission();
			break;
		}
	}

	public override void StartGame()
	{
	}

	protected override void SuccessfulMission()
	{
		// Only the first outcome counts. Later calls return here.
		if( missionStatus != MissionStatus.Unconfirmed ) return;

		_missionStatus = MissionStatus.Succeeded;
		// In this class, ClearSubMission(true) returns at once, so success only sets the status
		// and detaches the events.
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

	/// <summary>
	/// Only live monsters are tracked. EPICMONSTER further keeps only those tagged with
	/// amenableTagName.
	/// </summary>
	private void OnRegOfMember( StageObjectType objetype, Character chr )
	{
		if( chr == null ) return;
		
		if( chr.DropOut ) return;
		
		if( chr as Monster == null ) return;
		
		switch( _subMissionType )
		{
		case MISSIONTYPE.LORDSKILL_EPICMONSTER:
			if( !chr.gametag.IsEqualTagName(amenableTagName) ) return;
			break;
		}
		
		chr.OnDieEvent -= OnDieEvent;
		chr.OnDieEvent += OnDieEvent;
		
		if( regChrList == null ) regChrList = new List<Character>();
		regChrList.Add(chr);
	}

	protected override void RemoveEvent()
	{
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		
		if( regChrList != null )
		{
			// Iterates backwards, so RemoveAt never shifts an entry that is still unvisited. The
			// list ends empty.
			for( int i = regChrList.Count - 1 ; i >= 0 ; i--)
			{
				if( regChrList[i] != null ) regChrList[i].OnDieEvent -= OnDieEvent;	
				regChrList.RemoveAt(i);
			}
		}
		
		base.RemoveEvent();
	}

	void OnDieEvent( Character chr )
	{
		switch( _subMissionType )
		{
		case MISSIONTYPE.LORDSKILL_EPICMONSTER:
			if( IsUseLordSkill )
			{
				// Deaths only count while the skill flag is up.
				amenableCount++;

				if( amenableCount >= killTargets )
				{
					resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
					resLordSkillGUI.OnLordSkillEnd -= OnEndLordSkill;

					SuccessfulMission();
				}
			}
			break;

		case MISSIONTYPE.LORDSKILL_LASTMONSTER:
			amenableCount++;

			// Example: with 3 registered monsters, the third death makes amenableCount 3, which is
			// >= 3. Success then depends on the flag at that moment.
			if( amenableCount >= regChrList.Count )
			{
				if( IsUseLordSkill )
				{
					resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
					resLordSkillGUI.OnLordSkillEnd -= OnEndLordSkill;
					
					SuccessfulMission();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Writes index/type/tag/maxLimitTurn in the order that OnLoadSubData reads them.
	/// </summary>
	public override void OnSaveData( ref string savedata )
	{
		// seriasdata ( index, MissionType, Tag name, max Limmit Turn )
		savedata = string.Format( "{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn, killTargets );
	}

	public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false) 
	{
		// The base fields come first. The returned index points at this class's first field.
		int splitIdx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

		// subIndex
		subContentsIdx = int.Parse( splitedDatas[splitIdx++] );
		_subMissionType = GetMissionTypeOfString( splitedDatas[splitIdx++] );
		amenableTagName = splitedDatas[splitIdx++];
		maxLimitTurn = GetChangedMaxTurn( int.Parse( splitedDatas[splitIdx++] ) );
		
		// Runs after the type and tag are loaded, because the name substitution needs both.
		InitSubContents();
		
		return splitIdx;
	}

	protected override void InitSubContents()
	{
		base.InitSubContents();

		switch( _subMissionType )
		{
		// Replaces the "Tag" placeholder in the mission name with the tag, for example "Kill Tag"
		// with tag "Boss" becomes "Kill Boss".
		case MISSIONTYPE.LORDSKILL_EPICMONSTER : missonName = missonName.Replace("Tag",amenableTagName); break;
		case MISSIONTYPE.LORDSKILL_CANNOTUSE : break;
		case MISSIONTYPE.LORDSKILL_LASTMONSTER : break;
		}
	}

	public override int GetSubMissionLimitTurn()
	{
		return -1;
	}

	protected override void ClearSubMission(bool isSuccess)
	{
		// Only failures are reported to missionMgr.
		if( isSuccess ) return;
		
		missionMgr.CheckInstantlyFailSubMission( mainSubType, subMissionType,
		                                         isSuccess, missonName );

		// The other types already unsubscribe the GUI in OnActiveSkill or OnDieEvent.
		if( subMissionType == MISSIONTYPE.LORDSKILL_LASTMONSTER )
		{
			resLordSkillGUI.OnLordSkillExecute -= OnActiveSkill;
			resLordSkillGUI.OnLordSkillEnd -= OnEndLordSkill;
		}
	}

	public override string SerializeAsCsv()
	{
		string serializedDatas = string.Empty;
		
		OnSaveData( ref serializedDatas );
		// The status is appended as a fifth field, for example
		// "3/LORDSKILL_LASTMONSTER/Boss/10/Failed".
		serializedDatas += string.Format( "/{0}", _missionStatus );
		
		return serializedDatas;
	}
	
	public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex) 
	{
		int splitIdx = OnLoadSubData( serializedDatas, slotIndex, false );
		
		// Case-insensitive parse of the field that follows the four loaded by OnLoadSubData.
		_missionStatus = (MissionStatus)System.Enum.Parse( typeof( MissionStatus ), serializedDatas[splitIdx++], true );
	}
}

/*
 * Singleton that holds the local player's PVP state: rank, stamina, attack and defense teams, the
 * match-reset counter, the matched opponents, the chosen opponent, the last result rank and the
 * season reward. Server results enter through the Set and Calculate methods, which copy raw fields
 * into fresh Data objects and hand them to SetData. A ranked or friendly start checks local
 * conditions, sets _isPlaying and the first-turn camp, then sends a request. The StartGame
 * overload that takes a dungeon key enters the dungeon, and OnStartGameFailed or FinishGame clear
 * _isPlaying again. Shutdown returns the held state to its empty defaults.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVPManager
{
	/// <summary>
	/// Stamina spent by one ranked start, checked in CheckAndChargePVPStamina; friendly starts run
	/// no stamina check.
	/// </summary>
	const int COST_PER_PLAY = 1;
	public const int COST_PER_RESET_MATCHING = 1;

	PVPManager()
	{
	}
    /// <summary>
    /// Set only by SetMyRankInfoWithPVPStaminaInfo.
    /// </summary>
    public string pastSeasonTop = string.Empty;

	static readonly PVPManager _instance = new PVPManager();

	/// <summary>
	/// Guards both start methods against a second request. It is set when a start passes its
	/// checks, cleared by FinishGame, OnStartGameFailed and Shutdown, and set again by
	/// RestoreBasisInfo.
	/// </summary>
	bool _isPlaying = false;

	PVPRankInfo _myRankInfo = new PVPRankInfo();
	PVPStaminaInfo _myPVPStaminaInfo = new PVPStaminaInfo();
	PVPTeamManager _myPVPTeam = new PVPTeamManager();
	PVPDefenseTeamManager _myPVPDefenseTeam = new PVPDefenseTeamManager();
	PVPResetMatchingInfo _myPVPResetMatchingInfo = new PVPResetMatchingInfo();
	/// <summary>
	/// Rebuilt from scratch by each SetMyMatchingPVPTeams call that gets a non-null list.
	/// </summary>
	List<PVPMonsterManager> _myMatchingPVPTeams = new List<PVPMonsterManager>();

	/// <summary>
	/// Replaced by reference in one SetOppPVPTeam overload and filled through SetData in the other.
	/// </summary>
	PVPMonsterManager _oppPVPTeam = new PVPMonsterManager();

	bool _bIsFriendlyMatch = false;
	bool _isRevengeBattle = false;
	/// <summary>
	/// Invalid until a start picks it at random or a snapshot restores it.
	/// </summary>
	GameCampType _firstTurnCamp = GameCampType.Invalid;

	PVPRankInfo _resultRankInfo = new PVPRankInfo();
	PVPRewardInfo _seasonRewardInfo = new PVPRewardInfo();
	PVPTeamManager _visiteePVPTeam = new PVPTeamManager();

	public bool isCanReqMyPVPReward = true;

	/// <summary>
	/// Team CP kept for the dimension break matching view; read and written through the three
	/// methods near the end.
	/// </summary>
	int dimensionBreakMatchingCP = 0;

	public PVPRankInfo myRankInfo
	{
		get { return _myRankInfo; }
	}

	public PVPStaminaInfo myPVPStaminaInfo
	{
		get { return _myPVPStaminaInfo; }
	}

	public PVPTeamManager myPVPTeam
	{
		get { return _myPVPTeam; }
	}

	public PVPDefenseTeamManager myPVPDefenseTeam
	{
		get { return _myPVPDefenseTeam; }
	}

	public PVPResetMatchingInfo myPVPResetMatchingInfo
	{
		get { return _myPVPResetMatchingInfo; }
	}

	public List<PVPMonsterManager> myMatchingPVPTeams
	{
		get { return _myMatchingPVPTeams; }
	}

	public PVPMonsterManager oppPVPTeam
	{
		get { return _oppPVPTeam; }
	}

	public bool bIsFriendlyMatch
	{
		get { return _bIsFriendlyMatch; }
	}

	public bool isRevengeBattle
	{
		get { return _isRevengeBattle; }
	}

	public GameCampType firstTurnCamp
	{
		get { return _firstTurnCamp; }
	}

	public PVPRankInfo resultRankInfo
	{
		get { return _resultRankInfo; }
	}

	public PVPRewardInfo seasonRewardInfo
	{
		get { return _seasonRewardInfo; }
	}

	public PVPTeamManager visiteePVPTeam
	{
		get { return _visiteePVPTeam; }
	}

	public static PVPManager instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Resets each held object by passing it an empty Data or clearing it, then clears the rank and
	/// battle history singletons and destroys the reward icons. _isPlaying goes false, so a new
	/// start is accepted.
	/// </summary>
	public void Shutdown()
	{
		_myRankInfo.SetData(new PVPRankInfo.Data());
		_myPVPStaminaInfo.SetData(new PVPStaminaInfo.Data());
		_myPVPTeam.Clear();
		_myPVPDefenseTeam.Clear();
		_myPVPResetMatchingInfo.SetData(new PVPResetMatchingInfo.Data());
		_myMatchingPVPTeams.Clear();
		_oppPVPTeam.SetData(new PVPMonsterManager.Data());
		_isPlaying = false;
		_resultRankInfo.SetData(new PVPRankInfo.Data());
		_seasonRewardInfo.SetData(new PVPRewardInfo.Data());
		_visiteePVPTeam.Clear();
		isCanReqMyPVPReward = true;
		dimensionBreakMatchingCP = 0;
		PVPUserRankManager.instance.Clear();
		PVPBattleHistoryManager.instance.Clear();

		PVPRewardIconManager.instance.DestroyRewardIcons();
	}

	public void ResetMyRankInfo()
	{
		_myRankInfo.SetData(new PVPRankInfo.Data());
	}

	/// <summary>
	/// Converts one ranking reply into both rank and stamina data; grade_code arrives as a hex
	/// string and ConvertHexU32 turns it into an int. A null reply leaves all state unchanged.
	/// </summary>
	public void SetMyRankInfoWithPVPStaminaInfo(Result_GET_MY_RANKING_INFO_PVP rawMyRankingInfo)
	{
		if (rawMyRankingInfo == null)
		{
			return;
		}

		PVPRankInfo.Data rankInfo = new PVPRankInfo.Data();
		rankInfo.season = rawMyRankingInfo.week_count;
		rankInfo.rank = rawMyRankingInfo.my_rank;
		rankInfo.totalRankUser = rawMyRankingInfo.total_users;
		rankInfo.honourPoint = rawMyRankingInfo.my_score;
		rankInfo.totalBattleCount = rawMyRankingInfo.total_count;
		rankInfo.winBattleCount = rawMyRankingInfo.win_count;
		rankInfo.offenseBattleCount = rawMyRankingInfo.my_attack_count;
		rankInfo.grade = DataFunc.ConvertHexU32(rawMyRankingInfo.grade_code);
		rankInfo.hasSeasonReward = rawMyRankingInfo.has_season_reward;

		_myRankInfo.SetData(rankInfo);

		PVPStaminaInfo.Data staminaInfo = new PVPStaminaInfo.Data();
		staminaInfo.curValue = rawMyRankingInfo.left_stamina;
		staminaInfo.maxValue = rawMyRankingInfo.max_stamina;
		staminaInfo.remainTimeForUpdate = rawMyRankingInfo.left_seconds;
		// Records the local game time at which left_seconds was received, pairing the countdown
		// with its starting point.
		staminaInfo.syncTimeWithServer = GameRule.totalSecond;

		_myPVPStaminaInfo.SetData(staminaInfo);

        pastSeasonTop = rawMyRankingInfo.past_season_top;
	}

	/// <summary>
	/// Lighter refresh: updates only the season number on the rank info and replaces the stamina
	/// data, leaving rank figures as they were.
	/// </summary>
	public void SetMyPVPStaminaInfo(Result_UPDATE_STAMINA_TIME_PVP rawMyPVPStaminaInfo)
	{
		if (rawMyPVPStaminaInfo == null)
		{
			return;
		}

		_myRankInfo.UpdateSeasonData(rawMyPVPStaminaInfo.week_count);

		PVPStaminaInfo.Data staminaInfo = new PVPStaminaInfo.Data();
		staminaInfo.curValue = rawMyPVPStaminaInfo.left_stamina;
		staminaInfo.maxValue = rawMyPVPStaminaInfo.max_stamina;
		staminaInfo.remainTimeForUpdate = rawMyPVPStaminaInfo.left_seconds;
		staminaInfo.syncTimeWithServer = GameRule.totalSecond;

		_myPVPStaminaInfo.SetData(staminaInfo);
	}

	/// <summary>
	/// The server sends all teams as one flat array, team by team: member k of team i sits at index
	/// i * maxTeamMemberCount + k. With 3 members per team, team 1 member 2 is at index 5. A null
	/// or empty array keeps the old team.
	/// </summary>
	public void SetMyPVPTeam(long[] pvpTeamMembers)
	{
		if (pvpTeamMembers == null || pvpTeamMembers.Length == 0)
		{
			return;
		}

		for (int i = 0; i < myPVPTeam.maxTeamCount; ++i)
		{
			for (int k = 0; k < myPVPTeam.maxTeamMemberCount; ++k)
			{
				myPVPTeam.SetMember(i, k, pvpTeamMembers[i * myPVPTeam.maxTeamMemberCount + k]);
			}
		}
	}

	/// <summary>
	/// Fills the defense team from the same flat layout as SetMyPVPTeam, then replaces the saved
	/// equipment, and calls UpdateDefenseTeam last so that it sees both the new members and the new
	/// equipment.
	/// </summary>
	public void SetMyPVPDefenseTeam(long[] pvpTeamMembers, List<List<HiredSoldierEquip>> equipmentList)
	{
		if (pvpTeamMembers == null || pvpTeamMembers.Length == 0)
		{
			return;
		}

		for (int i = 0; i < myPVPDefenseTeam.maxTeamCount; ++i)
		{
			for (int k = 0; k < myPVPDefenseTeam.maxTeamMemberCount; ++k)
			{
				myPVPDefenseTeam.SetMember(i, k, pvpTeamMembers[i * myPVPDefenseTeam.maxTeamMemberCount + k]);
			}
		}

		// The old list is cleared first, so a null equipmentList leaves it empty, while a non-null
		// one is assigned in its place.
		myPVPDefenseTeam.savedEquipmentDatas.Clear();
		if(equipmentList != null)
		{
			myPVPDefenseTeam.savedEquipmentDatas = equipmentList;	
		}

		myPVPDefenseTeam.UpdateDefenseTeam();
	}

	public void SetMyPVPResetMatchingInfo(int resetCount, double remainSeconds)
	{
		PVPResetMatchingInfo.Data resetMatchingInfo = new PVPResetMatchingInfo.Data();
		resetMatchingInfo.curValue = resetCount;
		// The reset counter's maximum is fixed at 1 here.
		resetMatchingInfo.maxValue = 1;
		resetMatchingInfo.remainTimeForUpdate = remainSeconds;
		resetMatchingInfo.syncTimeWithServer = GameRule.totalSecond;

		_myPVPResetMatchingInfo.SetData(resetMatchingInfo);
	}
	/// <summary>
	/// Puts the counter back to resetCount (default 1) with no remaining time, and stores -1 as the
	/// sync time instead of the GameRule.totalSecond stamp that SetMyPVPResetMatchingInfo writes.
	/// </summary>
	public void ResetMyPVPResetMatchingInfo(int resetCount = 1)
	{
		PVPResetMatchingInfo.Data resetMatchingInfo = new PVPResetMatchingInfo.Data();
		resetMatchingInfo.curValue = resetCount;
		resetMatchingInfo.maxValue = 1;
		resetMatchingInfo.remainTimeForUpdate = 0;
		resetMatchingInfo.syncTimeWithServer = -1;

		_myPVPResetMatchingInfo.SetData(resetMatchingInfo);
	}

	/// <summary>
	/// Replaces the matched list with one PVPMonsterManager per opponent in the reply, in server
	/// order unless sortType asks for a CP sort. A null list leaves the old entries in place.
	/// </summary>
	public void SetMyMatchingPVPTeams(List<MatchingLordInfo> rawMatchingPVPTeamInfos, int sortType)
	{
		if (rawMatchingPVPTeamInfos == null)
		{
			return;
		}

		_myMatchingPVPTeams.Clear();

		foreach (MatchingLordInfo rawMatchingInfo in rawMatchingPVPTeamInfos)
		{
			PVPMonsterManager.Data matchingPVPTeamData = new PVPMonsterManager.Data();
			matchingPVPTeamData.userId = rawMatchingInfo.opp_lord_idx;
			matchingPVPTeamData.nickName = rawMatchingInfo.nick_name;
			matchingPVPTeamData.lordLevel = rawMatchingInfo.level;
			matchingPVPTeamData.honourPoint = rawMatchingInfo.honour_point;
			matchingPVPTeamData.isClear = rawMatchingInfo.is_clear;
			matchingPVPTeamData.creatureInfos = rawMatchingInfo.creatures;
			if ( matchingPVPTeamData.creatureInfos != null )
			{
				for ( int idx = 0; idx < matchingPVPTeamData.creatureInfos.Count; idx++ )
				{
					// Overwrites crs_idx on the reply's own CreatureInfo objects with a freshly
					// generated local instance id.
					matchingPVPTeamData.creatureInfos[idx].crs_idx = GameRule.instance.GenerateInstanceID();
				}
			}
			matchingPVPTeamData.creatureEquipmentInfos = rawMatchingInfo.equipments;
			matchingPVPTeamData.creatureRuneInfos = rawMatchingInfo.runes;
			matchingPVPTeamData.creatureCostumeInfos = rawMatchingInfo.costumes;
			matchingPVPTeamData.creatureRetentionCostumeInfos = rawMatchingInfo.all_costumes;
			matchingPVPTeamData.lordMasteryInfos = rawMatchingInfo.lord_mastery;
			matchingPVPTeamData.soulGears = rawMatchingInfo.soulgears;
			matchingPVPTeamData.retentionSoulGears = rawMatchingInfo.all_soulgears;
			matchingPVPTeamData.grade = DataFunc.ConvertHexU32(rawMatchingInfo.grade_code);

			PVPMonsterManager matchingPVPTeam = new PVPMonsterManager();
			matchingPVPTeam.SetData(matchingPVPTeamData);

			_myMatchingPVPTeams.Add(matchingPVPTeam);
		}

		// sortType 0 keeps server order, 1 sorts by team CP highest first, and any other value
		// sorts lowest first. Example: CPs 300, 500, 400 become 500, 400, 300 for 1 and 300, 400,
		// 500 for 2.
		if (sortType != 0)
		{
			_myMatchingPVPTeams.Sort(delegate(PVPMonsterManager e1, PVPMonsterManager e2)
				{
					float e1TeamCP = e1.GetTeamCP();
					float e2TeamCP = e2.GetTeamCP();

					return sortType == 1 ? e2TeamCP.CompareTo(e1TeamCP) : e1TeamCP.CompareTo(e2TeamCP);
				}
			);
		}
	}

	/// <summary>
	/// A null argument keeps the current opponent; the start reply passes its revenge lord here, so
	/// when none is sent the opponent chosen earlier stays.
	/// </summary>
	public void SetOppPVPTeam(MatchingLordInfo rawOppPVPTeamInfo)
	{
        if (rawOppPVPTeamInfo == null)
		{
			return;
		}

		_oppPVPTeam.SetData(MakeOppTeamData(rawOppPVPTeamInfo));
	}

	/// <summary>
	/// The opponent team's data from a matched lord; each creature gets a fresh local instance id.
	/// </summary>
	public static PVPMonsterManager.Data MakeOppTeamData(MatchingLordInfo rawOppPVPTeamInfo)
	{
		PVPMonsterManager.Data oppPVPTeamData = new PVPMonsterManager.Data();
		oppPVPTeamData.userId = rawOppPVPTeamInfo.opp_lord_idx;
		oppPVPTeamData.nickName = rawOppPVPTeamInfo.nick_name;
		oppPVPTeamData.lordLevel = rawOppPVPTeamInfo.level;
		oppPVPTeamData.honourPoint = rawOppPVPTeamInfo.honour_point;
		// isClear is always false here, while the matched list copies is_clear from the reply.
		oppPVPTeamData.isClear = false;
		oppPVPTeamData.creatureInfos = rawOppPVPTeamInfo.creatures;
		if ( oppPVPTeamData.creatureInfos != null )
		{
			for ( int idx = 0; idx < oppPVPTeamData.creatureInfos.Count; idx++ )
			{
				oppPVPTeamData.creatureInfos[idx].crs_idx = GameRule.instance.GenerateInstanceID();
			}
		}
		oppPVPTeamData.creatureEquipmentInfos = rawOppPVPTeamInfo.equipments;
		oppPVPTeamData.creatureRuneInfos = rawOppPVPTeamInfo.runes;
		oppPVPTeamData.creatureCostumeInfos = rawOppPVPTeamInfo.costumes;
		oppPVPTeamData.creatureRetentionCostumeInfos = rawOppPVPTeamInfo.all_costumes;
		oppPVPTeamData.lordMasteryInfos = rawOppPVPTeamInfo.lord_mastery;
		oppPVPTeamData.soulGears = rawOppPVPTeamInfo.soulgears;
		oppPVPTeamData.retentionSoulGears = rawOppPVPTeamInfo.all_soulgears;
		oppPVPTeamData.grade = DataFunc.ConvertHexU32(rawOppPVPTeamInfo.grade_code);

		return oppPVPTeamData;
	}

	/// <summary>
	/// Adopts the given manager itself rather than copying its data, so later changes to that
	/// object show through oppPVPTeam.
	/// </summary>
	public void SetOppPVPTeam(PVPMonsterManager pvpMonsterManager)
	{
		if (pvpMonsterManager == null)
		{
			return;
		}

		_oppPVPTeam = pvpMonsterManager;
	}

	/// <summary>
	/// The checks run in order: dungeon list, team composition, PVP stamina (which may open a
	/// potion or charge prompt and return), then the lord stamina cap. _isPlaying and the match
	/// flags are set only after all of them pass, so a failed check changes no PVP state.
	/// </summary>
	public void StartGame(long oppUserId, bool isRevenge)
	{
		if (_isPlaying)
		{
			return;
		}

		// Send PVP Play Game
		List<DungeonData> pvpDatas = DungeonManager.instance.GetDungeonsInRegion(2304);
		if (pvpDatas.Count == 0)
		{
			MessageBoxData messageBoxData = new MessageBoxData();

			messageBoxData.messageText = string.Format("No any dungeon exist in PVP region : {0}", 2304);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);

			return;
		}

		if (myPVPTeam.isValidTeamComposition == false)
		{
			MessageBoxData messageBoxData = new MessageBoxData();

			messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPNotRegistered);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}

		if (CheckAndChargePVPStamina(COST_PER_PLAY) == false)
		{
			return;
		}

		// A lord stamina of 30000 or more blocks the start with a client notice. Because this runs
		// after the PVP stamina check, the notice appears only when PVP stamina was enough.
		if (30000 <= LordUserManager.instance.lordUser.stamina)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxStaminaInPVP);
			return;
		}

		_isPlaying = true;
		_bIsFriendlyMatch = false;
		_isRevengeBattle = isRevenge;
		// Unity's integer Random.Range excludes 20, so 0–9 give 0 and 10–19 give 1: two camp
		// values with equal chance, cast through byte.
		_firstTurnCamp = (GameCampType)(byte)(UnityEngine.Random.Range(0, 20) / 10);
		// The input breaker window opens only when SendReqPVPStart returns true; the StartGame
		// overload that takes a dungeon key closes it.
		if (NetworkManager.instance.SendReqPVPStart(oppUserId, isRevenge))
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
	}

	/// <summary>
	/// Same dungeon and team checks as the ranked start but no stamina checks; marks the match as
	/// friendly before sending.
	/// </summary>
	public void StartFriendlyGame(long oppUserId)
	{
		if (_isPlaying)
		{
			return;
		}

		// Send PVP Play Game
		List<DungeonData> pvpDatas = DungeonManager.instance.GetDungeonsInRegion(2304);
		if (pvpDatas.Count == 0)
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = string.Format("No any dungeon exist in PVP region : {0}", 2304);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);

			return;
		}

		if (myPVPTeam.isValidTeamComposition == false)
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPNotRegistered);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}

		_isPlaying = true;
		_bIsFriendlyMatch = true;
		_firstTurnCamp = (GameCampType)(byte)(UnityEngine.Random.Range(0, 20) / 10);
		if (NetworkManager.instance.SendReqFriendlyPVPStart(oppUserId))
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
	}

	/// <summary>
	/// Returns true only when PVP stamina covers cost, and spends nothing itself. When stamina is
	/// short it opens the icon message box: with a stamina potion in the inventory it offers to use
	/// one, otherwise it offers a charge priced from the shop table with the red ruby icon. Either
	/// path returns false, so the start stops there.
	/// </summary>
	bool CheckAndChargePVPStamina(int cost)
	{
		if (myPVPStaminaInfo.IsEnough(cost) == false)
		{
			// 하트 아이템을 가지고 있는지 체크
			int itemCount = InventoryItemManager.instance.ItemStackCount(ItemFunctionType.PVPStaminaPotion);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);

			// The window is requested through the Create event on the line before this lookup.
			MessageBoxGUIIcon msgBoxGUI = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
			MessageBoxIconData messageBoxData = new MessageBoxIconData();

			if ( itemCount > 0)
			{
				int costicon = 1;	// 점보 하트 아이템 1개
				// 중복 수량 체크 후 UI에 적용
				string message = string.Format( StringTableManager.GetString( MessageBoxType.UsePVPStaminaPotion), itemCount, itemCount-1 );
				messageBoxData.SetMessageBoxData(string.Empty, message, costicon.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.PVPStaminaPotion), OnUsePVPStaminaPotionMessageResult);
				msgBoxGUI.Show(messageBoxData);
			}
			else
			{
				int itemCost = GameRule.GetShopProductPrice(1376257);
				string message = string.Format(StringTableManager.GetString(MessageBoxType.ChargePVPStamina), itemCost);
				messageBoxData.SetMessageBoxData(string.Empty, message, itemCost.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), OnChargePVPStaminaMessageResult);
				msgBoxGUI.Show(messageBoxData);
			}

			return false;
		}

		return true;
	}

	void OnUsePVPStaminaPotionMessageResult(MessageBoxResult result)	// 자물 PVP 사용 여부
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// Sends the potion's data id as an uppercase hex string, the format that ToString("X")
		// produces.
		InventoryItemData itemData = InventoryItemManager.instance.GetItem(ItemFunctionType.PVPStaminaPotion);
		NetworkManager.instance.SendUseInvenItem(itemData.dataId.ToString("X"));
	}

	/// <summary>
	/// Reads the price again on OK; if cash is short it routes to the shop guidance instead of
	/// sending the charge request.
	/// </summary>
	void OnChargePVPStaminaMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}

		int itemCost = GameRule.GetShopProductPrice(1376257);
		if (itemCost > LordUserManager.instance.lordUser.cash)
		{
			ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, itemCost, ShopPopupMessage.DoBuyCashToEnterDungeon);
			return;
		}

		NetworkManager.instance.SendShopChargePVPStamina();
	}

	/// <summary>
	/// Only clears _isPlaying, so a new start is accepted.
	/// </summary>
	public void FinishGame(bool isWin)
	{
		_isPlaying = false;
	}

	/// <summary>
	/// Reports the outcome through the friendly or the ranked request, chosen by bIsFriendlyMatch,
	/// passing the current dungeon, dungeon key, abusing score and compressed stat trace log. For
	/// friendly matches it first flags the game over window.
	/// </summary>
	public void SendGameResult( bool isWin ) 
	{
		if ( bIsFriendlyMatch == true )
		{
			GameOverGUI gameOverGUI = GUIManager.instance.GetWindow( WindowType.GameOver ) as GameOverGUI;
			gameOverGUI.isFriendlyMatch = true;

			NetworkManager.instance.SendReqFriendlyPVPResult( DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, isWin, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog() );
		}
		else
		{
			NetworkManager.instance.SendReqPVPResult( DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, isWin, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog() );
		}
	}

	/// <summary>
	/// Restores rank, stamina, opponent, revenge flag and first-turn camp from a snapshot, and
	/// marks the game as playing, as if the start had just gone through.
	/// </summary>
	public void RestoreBasisInfo(GameSnapShotSystem.BasisSnapInfo.PVPBasisSnapInfo pvpBasisSnapInfo)
	{
		myRankInfo.SetData(pvpBasisSnapInfo.myRankingInfoData);
		myPVPStaminaInfo.SetData(pvpBasisSnapInfo.myPVPStaminaInfoData);
		oppPVPTeam.SetData(pvpBasisSnapInfo.oppPVPTeamData);
		_isRevengeBattle = pvpBasisSnapInfo.isRevengeBattle;
		_firstTurnCamp = pvpBasisSnapInfo.firstTurnCamp;
		_isPlaying = true;
	}

	/// <summary>
	/// Builds the post-battle rank view from the old rank info plus the reply. Rank, honour point
	/// and offense count come from the server, season and total users carry over, and the battle
	/// counts are raised locally. Example: 10 battles with 6 wins plus a win give 11 and 7.
	/// </summary>
	public void CalculateAndCacheResultRankInfo(bool isWin, Result_REQ_RESULT_PVP rawResultRankingInfo)
	{
		if (rawResultRankingInfo == null)
		{
			return;
		}

		PVPRankInfo.Data resultRankInfoData = new PVPRankInfo.Data();
		resultRankInfoData.season = myRankInfo.season;
		resultRankInfoData.rank = rawResultRankingInfo.my_rank;
		resultRankInfoData.totalRankUser = myRankInfo.internalData.totalRankUser;
		resultRankInfoData.honourPoint = rawResultRankingInfo.my_score;
		resultRankInfoData.totalBattleCount = myRankInfo.totalBattleCount + 1;
		resultRankInfoData.winBattleCount = myRankInfo.winBattleCount + (isWin ? 1 : 0);
		resultRankInfoData.offenseBattleCount = rawResultRankingInfo.my_attack_count;

		_resultRankInfo.SetData(resultRankInfoData);
	}

	/// <summary>
	/// Elo-style expected score on a 500-point scale, scaled by 50. The gap is
	/// oppPVPTeam.honourPoint minus myRankInfo.honourPoint, divided by 500 and rounded to two
	/// decimals, and s = 1 / (1 + 10^m) is the expected chance to win. A win pays 50 × (1 − s) and
	/// a loss costs 45 × s. Example: opponent 1500 and self 1000 give m = 1 and s ≈ 0.091, so a win
	/// gives 45 and a loss gives −4.
	/// </summary>
	int CalculateAcquirableHonourPoint(bool isWin, int myHonourPoint, int oppHonourPoint)
	{
		double d = (double)oppPVPTeam.honourPoint - (double)myRankInfo.honourPoint;
		float m = (float)Math.Round(d / 500f, 2);
		float s = 1.0f / (1.0f + Mathf.Pow(10, m));
		s = isWin ? 1.0f - s : (0.0f - s) * 0.9f;
		return Mathf.RoundToInt(50 * s);	// 기본값 50
	}

	/// <summary>
	/// Applies a season reward reply. It updates each item in ascending count order and records two
	/// specific item codes through SaveNewGeneOptain. It then updates the lord from lord_info,
	/// raises the lord event, and stores rank, rank rate, attendance and grade as the season
	/// reward. A null reply changes nothing, and null items skip only the item step.
	/// </summary>
	public void TakeAndApplyReward(Result_REQ_MY_REWARD_PVP rawMyRewardInfo)
	{
		if (rawMyRewardInfo == null)
		{
			return;
		}

		if (rawMyRewardInfo.items != null)
		{
			rawMyRewardInfo.items.Sort
			(
				(ItemInfo e1, ItemInfo e2) =>
				{
					// The subtraction compare gives ascending item_count, and the sort works on
					// the reply's own list.
					return e1.item_count - e2.item_count;
				}
			);

			foreach (ItemInfo itemInfo in rawMyRewardInfo.items)
			{
				InventoryItemManager.instance.UpdateItem(itemInfo);

				int itemCode = DataFunc.ConvertHexU32(itemInfo.item_code);
				if ( itemCode == 196609 || itemCode == 196610 )
				{
					InventoryItemManager.instance.SaveNewGeneOptain(itemCode);
				}
			}
		}

		LordFlag lordFlag = LordUserManager.instance.UpdateServerData(rawMyRewardInfo.lord_info, false);
		EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

		PVPRewardInfo.Data rewardInfoData = new PVPRewardInfo.Data();
		rewardInfoData.rank = rawMyRewardInfo.my_rank;
		rewardInfoData.rankRate = rawMyRewardInfo.upper_rate;
		rewardInfoData.totalBattleCount = rawMyRewardInfo.attend;
		rewardInfoData.grade = DataFunc.ConvertHexU32(rawMyRewardInfo.grade_code);

		_seasonRewardInfo.SetData(rewardInfoData);
	}

	/// <summary>
	/// The server's answer to a ranked start, entered as the friendly start enters: the dungeon its
	/// hex code names, its key and replay flag, and for a revenge the opponent it sends (a matched
	/// opponent was set before the request).
	/// </summary>
	public void StartGame(int dungeonKey, string dgCode, bool replay, MatchingLordInfo revengeLordInfo)
	{
		// Closes the input breaker opened when the request was sent, then sets the dungeon, key
		// and replay flag before switching the scene type and starting the stage.
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		DungeonManager.instance.SetCurrentDungeon(DataFunc.ConvertHexU32(dgCode));
		LordUserManager.instance.lordUser.dungeonKey = dungeonKey;
		LordUserManager.instance.lordUser.replay = replay;
		SetOppPVPTeam(revengeLordInfo);

		LordUserManager.instance.dungeonClientReward.DungeonStart(null);
		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();
		GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);

		OnStartGameCompleted();
	}

	public void OnStartGameCompleted()
	{
		GameApp.instance.LoadingGUI(false);

		EventGenerator.instance.UpdatePVPStartGameCompleted();

		GameApp.instance.StartGameStage(true);
	}

	/// <summary>
	/// Clears _isPlaying so the player can start again; a PVP check-time error raises its own event
	/// instead of the generic server alarm.
	/// </summary>
	public void OnStartGameFailed( string cmd, ErrorCodes errorCode )
	{
		_isPlaying = false;

		if ( errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME ) 
		{
			EventGenerator.instance.UpdatePVPCheckTime();
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage( cmd, errorCode );
		}
	}

	// PVP 메타의 차원 탐색에서 펼쳐 놓은 매치된 유저 테이블에서 cp값을
	// 저장할 수 있는 변수
	public void InitDimensionBreakMatchingCP()
	{
		// Resets the stored CP and raises the matching refresh event.
		dimensionBreakMatchingCP = 0;
		EventGenerator.instance.UpdateDimensionBreakMatchingPPRefresh();
	}

	public int GetDimensionBreakMatchingCP()
	{
		return dimensionBreakMatchingCP;
	}

	public void SetDimensionBreakMatchingCP(int pvpTeampCP)
	{
		dimensionBreakMatchingCP = pvpTeampCP;
	}

	/// <summary>
	/// Delegates to DungeonPassiveTableManager.GetSkillIds with the same arguments.
	/// </summary>
	public List<int> GetDungeonBuffPassiveSkillIdList(CharacterType player, int curDungeonId)
	{
		return DungeonPassiveTableManager.GetSkillIds(player, curDungeonId);
	}
}

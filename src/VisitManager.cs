using UnityEngine;
using System.Collections.Generic;

//방문 컨트롤
public class VisitManager
{
	/// <summary>
	/// Visitor guilds keyed by lord id. The first entry for an id wins, and later
	/// SetVisitMemberGuildInfo calls for it are ignored until ClearVisitGuildInfo.
	/// </summary>
	private Dictionary<long, GuildCustomInfo> reserveVisitorGuild = new Dictionary<long, GuildCustomInfo>();

	/// <summary>
	/// Eagerly created single instance. The public constructor still allows other instances, and
	/// each would hold its own separate dictionary.
	/// </summary>
	private static readonly VisitManager _instance = new VisitManager();
	public static VisitManager instance
	{
		get { return _instance;}
	}

	public VisitManager()
	{
		
	}
	
	public void Clear()
	{
		ClearVisitGuildInfo();
	}
	
	//초기화
	public void ClearVisitGuildInfo()
	{
		if(reserveVisitorGuild != null){
			reserveVisitorGuild.Clear();
		}
	}
	
	//방문자 길드 정보 세팅
	public void SetVisitMemberGuildInfo(long lordidx, GuildInfo info)
	{
		//이미 가지고있다면 return
		if(reserveVisitorGuild.ContainsKey(lordidx)){
			// Keeps the guild info already stored for this lord, so a second call with newer info
			// has no effect.
			return;
		}
		
		//방문자용 길드 만들고 딕셔너리에 담기
		GuildCustomInfo visitorInfo = new GuildCustomInfo(info, GuildVisitType.Visitor);
		reserveVisitorGuild.Add(lordidx, visitorInfo);
	}
	
	/// <summary>
	/// Takes the visit reply the reserved visit asked for: the visited lord's heroes, each with its
	/// max level and its worn equipment, runes, costume and soul gears (the items name their hero by
	/// creature code, the soul gears by hero id), go into the heroes' visit cache, its attack teams
	/// (flat, team by team) into the team's visit cache (the PvP team for a PvP visit), and the
	/// visit goes on as one with cached data does. The lord's masteries are not kept: a friend's
	/// heroes are shown without lord bonuses.
	/// </summary>
	public void SetVisitData(LordInfo lordInfo, List<CreatureInfo> creatures, List<CreatrureLevelMaxInfo> creatureLevelMaxList,
		List<EquipmentInfo_forFriend> equipments, List<RuneInfo_forFriend> runes, string[] attackTeams, List<MasteryInfo> lordMastery,
		List<CostumeInfo_forFriend> costumes, List<CostumeInfo_forFriend> allCostumes, List<SoulGearInfo> soulgears, List<SoulGearInfo> allSoulgears)
	{
		long lordId = lordInfo.lord_idx;
		VisitMode visitmode = GUIManager.instance.visitReserveMode;
		GUIManager.instance.visitReserveMode = VisitMode.None;

		// A lord seen before in another kind of visit keeps no old heroes.
		InventoryCreatureManager.instance.ClearVisitCache(lordId);
		GUIManager.instance.SetVisitMode(visitmode, lordId);

		if (creatures != null)
		{
			foreach (CreatureInfo info in creatures)
			{
				InventoryCreatureData creature = GameRule.instance.CreateDummyInventoryCreature(info, LordType.Friend,
					Find(costumes, delegate(CostumeInfo_forFriend e) { return IsSameCreature(info, e.crs_code); }),
					FindAll(allCostumes, delegate(CostumeInfo_forFriend e) { return IsSameCreature(info, e.crs_code); }),
					FindAll(equipments, delegate(EquipmentInfo_forFriend e) { return IsSameCreature(info, e.crs_code); }),
					FindAll(soulgears, delegate(SoulGearInfo e) { return e.crs_idx == info.crs_idx; }),
					FindAll(allSoulgears, delegate(SoulGearInfo e) { return e.crs_idx == info.crs_idx; }),
					FindAll(runes, delegate(RuneInfo_forFriend e) { return IsSameCreature(info, e.crs_code); }));
				CreatrureLevelMaxInfo levelMax = Find(creatureLevelMaxList, delegate(CreatrureLevelMaxInfo e) { return e.crs_idx == info.crs_idx; });
				if (levelMax != null)
				{
					creature.SetMaxLevel(levelMax.level_max);
				}
				InventoryCreatureManager.instance.AddOwnedCreature(creature);
			}
		}

		TeamManager team = (visitmode == VisitMode.PVP || visitmode == VisitMode.PVPResult) ? (TeamManager)PVPManager.instance.visiteePVPTeam : AttackTeamManager.instance;
		if (attackTeams != null)
		{
			for (int i = 0; i < attackTeams.Length; i++)
			{
				long instanceId;
				if (long.TryParse(attackTeams[i], out instanceId))
				{
					team.SetMember(i / team.maxTeamMemberCount, i % team.maxTeamMemberCount, instanceId);
				}
			}
		}

		SetVisitMode(lordId);
		if (visitmode != VisitMode.VisitGuildMember)
		{
			EventGenerator.instance.UpdateGuildLobbyClose();
		}
	}

	private static bool IsSameCreature(CreatureInfo creature, string crsCode)
	{
		return GameRule.IsSameCreature(DataFunc.ConvertHexU32(creature.crs_code), DataFunc.ConvertHexU32(crsCode));
	}

	private static T Find<T>(List<T> list, System.Predicate<T> match) where T : class
	{
		return (list == null) ? null : list.Find(match);
	}

	private static List<T> FindAll<T>(List<T> list, System.Predicate<T> match)
	{
		return (list == null) ? null : list.FindAll(match);
	}

	//방문하고자 하는 유저의 정보를 조회, 세팅하고 게임 무대를 방문모드로 변경
	private void SetVisitMode(long lordidx)
	{
		GuildCustomInfo visitInfo = null;
		
		// If no visitor guild was stored for this id, nothing is set and the visit still proceeds
		// with whatever guild info GuildSystemManager already holds.
		if(reserveVisitorGuild.TryGetValue(lordidx, out visitInfo)){
			GuildSystemManager.instance.SetVisitGuildInfo(visitInfo);
		}
	}
	
	
	//들어가 보기 시
	public void VisitUnknownUser(WindowType windowType, VisitMode visitmode, long lordId)
	{
		// 방문하기 버튼 여기서 클릭 처리
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The lord is pushed for every mode, while the window type is pushed only for the listed
		// modes. An unlisted mode leaves a lord entry with no matching mode entry and starts no
		// visit.
		GuildSystemManager.instance.PushVisitLord(lordId);
		switch (visitmode)
		{
		case VisitMode.Friend:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitFriendMode(visitmode, lordId);
			}
			break;
		case VisitMode.PVPResult:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitPvpResultMode(visitmode, lordId);
			}
			break;
		case VisitMode.PVP:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitPvpMode(visitmode, lordId);
			}
			break;
		case VisitMode.ChattingFriend:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitChatFriendMode(visitmode, lordId);
			}
			break;
			// INFINTY
		case VisitMode.InfinityRanking:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitInfinityDungeonRankingMode(visitmode, lordId);
			}
			break;
		case VisitMode.VisitGuildMember:
			{
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitGuildVisitMemberMode(visitmode, lordId);
			}
			break;
			// END OF INFINITY
		}
	}


	// 친구에서 방문하기 버튼
	void VisitFriendMode(VisitMode visitmode, long lordId)
	{
		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			// On a cache miss the mode is stored for later and the visit is finished only after
			// the server answers. On a cache hit the visit completes right away in the else
			// branch.
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(	lordId );
		}
		else
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(lordId);
			
			// 길드로비를 닫는다
			EventGenerator.instance.UpdateGuildLobbyClose();						
						
			// 방문
			GUIManager.instance.SetVisitMode(visitmode, 	lordId );
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}
	
	
	// PvpResult에서 진입. lordidx는 어떻게 해도 상대방의 lord_idx로 가정하고 방문 처리. 1:1 대결이라 상대방은 항상 1명
	void VisitPvpResultMode(VisitMode visitmode, long lordId)
	{
		// The cache check and request use the PvP opponent's userId, not lordId. SetVisitMode
		// below still looks up by lordId, so the two are expected to be the same player.
		if (PVPManager.instance.visiteePVPTeam.IsExistVisitCacheData(PVPManager.instance.oppPVPTeam.userId) == false)
		{
			//방문하고자 하는  유저 
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitPVPUser( PVPManager.instance.oppPVPTeam.userId);
		}
		else
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(	lordId );
			
			// 길드로비를 닫는다
			EventGenerator.instance.UpdateGuildLobbyClose();						
						
			// 방문
			GUIManager.instance.SetVisitMode(visitmode, PVPManager.instance.oppPVPTeam.userId );
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}

	
	
	
	//Pvp랭킹에서 방문
	void VisitPvpMode(VisitMode visitmode, long lordIdx)
	{
		if (PVPManager.instance.visiteePVPTeam.IsExistVisitCacheData(lordIdx) == false)
		{
			//방문하고자 하는  유저 
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitPVPUser(	lordIdx );
		}
		else
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(	lordIdx );
			
			// 길드로비를 닫는다
			EventGenerator.instance.UpdateGuildLobbyClose();						
						
			// 방문
			GUIManager.instance.SetVisitMode(visitmode, 	lordIdx );
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}




	
	// 채팅창에서 친구 아바타 방문하기
	void VisitChatFriendMode(VisitMode visitmode, long lordId)
	{
		// Closes the lobby window directly before either branch, so it is shut even while waiting
		// for the server reply.
		if(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI))
		{
			// 길드로비를 닫는다
			GUIManager.instance.CloseWindow(WindowType.GuildLobbyGUI);
		}

		//방문하고자하는 유저가 없는 경우 packet 요구, 이 후 방문 성공처리.
		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(lordId);
		}
		else 
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(lordId);
			
			// 길드로비를 닫는다
			EventGenerator.instance.UpdateGuildLobbyClose();						

			// 방문
			GUIManager.instance.SetVisitMode(visitmode, lordId);
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}

	// INFINTY	
	void VisitInfinityDungeonRankingMode(VisitMode visitmode, long lordId)
	{
		// Records the lord and region before any request is sent, so they are already set when the
		// reply arrives.
		DungeonInfinityRankingManager.instance.currentVisitLordID = lordId;
		DungeonInfinityRankingManager.instance.currentRegionID = DungeonManager.instance.curRegionId;

		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(	lordId );
		}
		else
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(lordId);
			
			// 길드로비를 닫는다
			EventGenerator.instance.UpdateGuildLobbyClose();						

			// 방문
			GUIManager.instance.SetVisitMode(visitmode, 	lordId );
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}
	// END OF INFINITY
		
	void VisitGuildVisitMemberMode(VisitMode visitmode, long lordId)
	{
		// Unlike the other modes, the guild lobby is not closed here.
		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(	lordId );
		}
		else
		{
			//방문자 리스트에서 유저를 찾고 방문자로 지정한다
			SetVisitMode(lordId);
			
			// 방문
			GUIManager.instance.SetVisitMode(visitmode, 	lordId );
			
			//방문 성공시 이벤트 처리
			EventGenerator.instance.UpdateFriend( FriendEventType.VisitFriend, -1 );
		}
	}
}

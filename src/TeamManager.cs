/*
 * Base for team holders that keep every team in one flat long array, where slot teamIndex *
 * maxTeamMemberCount + memberIndex holds a creature instance ID and -1 marks an empty slot. The
 * members property points either at the player's own array, myMembers, or at a per-lord visit
 * array cached by SetVisitMode, so every get, set and count works on whichever is active.
 * Subclasses must supply myMembers and the team sizes before use. Model building, combat power and
 * ID listing work on the team at playedTeamIndex, and static helpers pick the holder for the
 * current stage or attack type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>멤버로 구성된 팀을 기억하는 팀속 팀</para>
/// </summary>
public abstract class TeamManager
{
	//Field
	private	long[]									_members;

	protected long[]								myMembers;

	protected int									_playedTeamIndex;
	
	/// <summary>
	/// Maps a visited lord's ID to their member array. It is capped at 50 lords by clearing the
	/// whole map when full.
	/// </summary>
	protected Dictionary<long, long[]>				visitModeMembers	= new Dictionary<long, long[]>();

	//Property
	public long[] members
	{
		get { return _members; }
		protected set { _members = value; }
	}
	
	private int _maxTeamCount		= 1;
	public int maxTeamCount
	{
		get { return _maxTeamCount; }
		protected set { _maxTeamCount = value; }
	}

	private int _maxTeamMemberCount = 1;
	public int maxTeamMemberCount
	{
		get { return _maxTeamMemberCount; }
		protected set { _maxTeamMemberCount = value; }
	}

	public virtual int playedTeamIndex
	{
		get { return _playedTeamIndex; }
		set { _playedTeamIndex = value; }
	}

	public virtual int maxSelectMemeberCount
	{
		get {  return maxTeamMemberCount; }
		set { }
	}
	
	protected TeamManager()		{}

	//Function
	#region Clear
	public virtual void Clear()
	{
		// This first pass clears whichever array is active, including a visit array. Then the
		// visit cache is dropped, the own array is filled with -1, and members is pointed back at
		// it.
		for (int teamIndex = 0; teamIndex < _maxTeamCount; teamIndex++)
			RemoveAllMember(teamIndex);

		visitModeMembers.Clear();

		for (int i = 0; i < myMembers.Length; i++ )
		{
			myMembers[i] = -1;
		}
		members = myMembers;
	}
	#endregion Clear
	
	#region Get Set
	/// <summary>
	/// <para>해당 팀의 멤버를 설정함</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <param name="memberIndex">멤버의 인덱스</param>
	/// <param name="instanceID">멤버의 인스턴스 ID</param>
	public bool SetMember(int teamIndex, int memberIndex, long instanceID)
	{
		if (0 > teamIndex || 0 > memberIndex)
			return false;
		
		if (_maxTeamCount <= teamIndex)
			return false;
		
		if (_maxTeamMemberCount <= memberIndex)
			return false;
		
		// For example, with 5 members per team, team 2 member 3 maps to slot 13. The array must
		// hold maxTeamCount * maxTeamMemberCount slots.
		int index				= teamIndex * _maxTeamMemberCount + memberIndex;
		members[index]			= instanceID;
		
		return true;
	}

	/// <summary>
	/// <para>해당 팀의 멤버를 얻음</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <param name="memberIndex">멤버의 인덱스</param>
	/// <returns>멤버의 인스턴스 ID</returns>
	public long GetMember(int teamIndex, int memberIndex)
	{
		if (0 > teamIndex || 0 > memberIndex)
			return -1;
		
		if (_maxTeamCount <= teamIndex)
			return -1;
		
		if (_maxTeamMemberCount <= memberIndex)
			return -1;
		
		int index				= teamIndex * _maxTeamMemberCount + memberIndex;

		return members[index];
	}

	/// <summary>
	/// <para>해당 팀의 멤버의 인덱스를 얻음</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <param name="instanceID">멤버의 인스턴스 ID</param>
	/// <returns>멤버의 인덱스</returns>
	public int GetMemberIndex(int teamIndex, long instanceID)
	{
		if (0 > teamIndex)
			return -1;
		
		if (_maxTeamCount <= teamIndex)
			return -1;
		
		// Returns the first slot in the team holding the ID, or -1 if none does.
		for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
		{
			int index			= teamIndex * _maxTeamMemberCount + memberIndex;
			if (members[index] == instanceID)
				return memberIndex;
		}
		
		return -1;
	}

	public int GetMemberIndexAsEmpty(int teamIndex)
	{
		if (0 > teamIndex)
			return -1;
		
		if (_maxTeamCount <= teamIndex)
			return -1;
		
		for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
		{
			int index			= teamIndex * _maxTeamMemberCount + memberIndex;
			if (Global.IsInvalidValue(members[index]))
				return memberIndex;
		}
		
		return -1;
	}
	#endregion Get Set

	#region Remove Member From Team
	/// <summary>
	/// <para>해당 팀의 멤버를 제거함</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <param name="memberIndex">멤버의 인덱스</param>
	public void RemoveMember(int teamIndex, int memberIndex)
	{
		if (0 > teamIndex || 0 > memberIndex)
			return;
		
		if (_maxTeamCount <= teamIndex)
			return;
		
		if (_maxTeamMemberCount <= memberIndex)
			return;
		
		int index				= teamIndex * _maxTeamMemberCount + memberIndex;
		members[index]			= -1;
	}

	/// <summary>
	/// <para>해당 팀의 멤버를 모두 제거함</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	public void RemoveAllMember(int teamIndex)
	{
		if (0 > teamIndex)
			return;
		
		if (_maxTeamCount <= teamIndex)
			return;
		
		for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
		{
			int index			= teamIndex * _maxTeamMemberCount + memberIndex;
			members[index]		= -1;
		}
	}
	#endregion
	
	#region Have
	/// <summary>
	/// <para>해당 팀에 멤버가 있는지를 확인함</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <returns>해당 팀에 멤버가 있으면 true, 해당 팀에 멤버가 없으면 false</returns>
	public bool HaveMember(int teamIndex)
	{
		if (0 > teamIndex)
			return false;
		
		if (_maxTeamCount <= teamIndex)
			return false;
		
		for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
		{
			int index							= teamIndex * _maxTeamMemberCount + memberIndex;
			if ( Global.IsValidValue(members[index]) )
				return true;
		}
		
		return false;
	}
	
	public bool HaveMemberAnyTeam(long instanceID)
	{
		for (int teamIndex = 0; teamIndex < _maxTeamCount; teamIndex++)
		{
			for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
			{
				int index							= teamIndex * _maxTeamMemberCount + memberIndex;
				if (members[index] == instanceID)
					return true;
			}
		}

		return false;
	}
	#endregion
	
	#region Member Count
	/// <summary>
	/// <para>해당 팀의 멤버수를 얻음</para>
	/// </summary>
	/// <param name="teamIndex">팀의 인덱스</param>
	/// <returns>해당 팀의 멤버 수</returns>
	public int GetMemberCount(int teamIndex)
	{
		if (0 > teamIndex)
			return 0;

		if (_maxTeamCount <= teamIndex)
			return 0;
		
		int memberCount													= 0;

		for (int memberIndex = 0; memberIndex < _maxTeamMemberCount; memberIndex++)
		{
			int index													= teamIndex * _maxTeamMemberCount + memberIndex;
			if( Global.IsValidValue(members[index]) )
				memberCount++;
		}
		
		return memberCount;
	}
	#endregion
	
	#region AttackTeamType
	public virtual void SetAttackTeamIndex(int index) { }
	
	public virtual bool isUseSlotMemeber(int index)	  { return true; }

	public virtual void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
	{
		// Copies only as many entries as both arrays hold. Slots beyond that keep their values,
		// and attackTeamIndex is not used here.
		int count = Mathf.Min(members.Length, newMembers.Length);
		for (int index = 0; index < count; index++)
		{
			members[index] = newMembers[index];
		}
	}
	#endregion

	#region Visit Mode
	public virtual void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if (visitMode)
		{
			long[] visitCache = GetVisitCache(lordID);
			if (visitCache == null)
			{
				// When 50 lords are cached, all of them are dropped before the new lord is added.
				if (visitModeMembers.Count >= 50)
					visitModeMembers.Clear();

				// A visit array has 25 slots, all set to -1, so while visiting, a flat index must
				// stay below 25.
				visitCache = new long[25];
				for (int index = 0; index < visitCache.Length; index++)
					visitCache[index] = -1;

				visitModeMembers.Add(lordID, visitCache);
			}

			members = visitCache;
		}
		else
		{
			// Leaving visit mode restores the own array. Visit arrays stay cached, so visiting the
			// same lord again shows the earlier lineup.
			members = myMembers;
		}
	}

	public long[] GetVisitCache(long lordID)
	{
		long[] visitCache = null;
		visitModeMembers.TryGetValue(lordID, out visitCache);
		
		return visitCache;
	}

	public void ClearVisitCache(long lordID)
	{
		visitModeMembers.Remove(lordID);
	}

	public void ClearAllVisitCache()
	{
		visitModeMembers.Clear();
	}
	#endregion Visit Mode
	
	#region Model
	public virtual void CreateMemberModel()
	{
		// Holds the flat offset of the played team's first slot, not a team number.
		int teamIndex				= playedTeamIndex *maxTeamMemberCount;
		for (int memberIndex = 0; memberIndex < maxTeamMemberCount; memberIndex++)
		{
			long instanceID			= members[teamIndex + memberIndex];
			if (Global.IsInvalidValue(instanceID))
				continue;
			
			InventoryCreatureData item		= InventoryCreatureManager.instance.GetItem(instanceID);
			GUIManager.instance.CreateCreatureModel(item);
		}
	}

	/// <summary>
	/// parameter는 팀 인덱스가 아님.
	/// </summary>
	public void ReCreateMember(long instanceID)
	{
		// Acts only when the creature is in the played team. Its model is removed and then created
		// again from the current inventory data.
		int memberIndex = GetMemberIndex(playedTeamIndex, instanceID);
		if (Global.IsInvalidValue(memberIndex))
			return;

		GUIManager.instance.RemoveMemberModel(instanceID);

		InventoryCreatureData data = InventoryCreatureManager.instance.GetItem(instanceID);
		GUIManager.instance.CreateCreatureModel(data);
	}
	#endregion Model

	#region CombatPower
	public static TeamManager GetCurrentStageTeamManager()
	{
		if (GameStage.instance == null)
			return null;
		
		// PVP, arcade dungeon and world boss stages use their own team holders. Every other stage
		// type uses AttackTeamManager.
		if (GameStage.instance.stageType == GameStageType.PVP)
		{
			return PVPManager.instance.myPVPTeam;
		}
		else
		if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
		{
			return ArcadeDungeonManager.instance.myArcadeTeam;
		}
		else if (GameStage.instance.stageType == GameStageType.WorldBoss)
		{
			return WorldBossRaidManager.instance.myTeam;
		}

		return AttackTeamManager.instance;
	}

	public static TeamManager GetTeamManager(AttackTeamType type)
	{
		switch (type)
		{
		case AttackTeamType.None:
			return AttackTeamManager.instance;
		case AttackTeamType.PVP:
			return PVPManager.instance.myPVPTeam;
		case AttackTeamType.Dimension:
			// Dimension and any type not listed here give null, so callers must handle a missing
			// holder.
			return null;
		}
		return null;
	}

	public virtual int GetTeamCombatPower()
	{
		int	combatPower				= 0;
		for (int memberIndex = 0; memberIndex < maxTeamMemberCount; memberIndex++)
		{
			// Slots whose ID has no inventory creature add nothing to the total.
			long instanceID = GetMember(playedTeamIndex, memberIndex);
			InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceID);
			if (creature == null)
				continue;

			combatPower += GameRule.GetCombatPower(creature);
		}
		return combatPower;
	}
	#endregion CombatPower

	public InventoryCreatureData GetAttackTeamMemberInventoryData(int attackTeamIndex)
	{
		// The argument is a member index within the played team.
		return InventoryCreatureManager.instance.GetItem(GetMember(playedTeamIndex, attackTeamIndex));
	}
	
	public List<long> GetCurrentTeamInstanceIdList()
	{
		List<long> instanceIdList = new List<long>();
		// Lists, in slot order, the instance IDs of played-team members found in the inventory.
		// Empty or unknown slots are skipped.
		for (int index = 0; index < maxTeamMemberCount; index++)
		{
			long instanceId = GetMember(playedTeamIndex, index);
			InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(instanceId);
			if (inventoryCreatureData != null)
			{
				instanceIdList.Add(inventoryCreatureData.instanceId);
			}
		}
		return instanceIdList;
	}
}

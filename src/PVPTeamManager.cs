/*
 * Holds a single four-slot PVP team as creature instance IDs, registers lineups with the server,
 * and totals stats for the creatures in those slots. Member lookups go straight to
 * InventoryCreatureManager, so totals use the inventory objects themselves rather than copies.
 * Registering a lineup also registers it as the defense lineup while the defense manager reports
 * no members.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 컨텐츠(PVP, CampaignStage 등)에 국한되지 참조가 유지됨
/// </summary>
public class PVPTeamManager : TeamManager
{
	public PVPTeamManager()
	{
		Init();
	}
	
	public override int playedTeamIndex
	{
		get { return _playedTeamIndex; }
		// With one team, every assigned value is clamped to 0.
		set { _playedTeamIndex = UtilFunc.MinMax<int>(0, value, maxTeamCount - 1); }
	}
	
	public virtual bool isValidTeamComposition
	{
		get
		{
			return GetMemberCount() == maxTeamMemberCount;
		}
	}
	
	#region Init
	
	protected virtual void Init()
	{
		maxTeamCount = 1;
		maxTeamMemberCount = 4;

		myMembers = new long[maxTeamMemberCount];
		members = myMembers;

		Clear();
	}
	#endregion
	
	#region Set Member

	/// <summary>
	/// newMembers needs at least four entries. The copied lineup is sent with the summed combat
	/// power of the creatures found in the inventory; invalid IDs and unknown creatures add
	/// nothing. The local members array is not written here.
	/// </summary>
	public override void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
	{
		long[] prev_member = new long[members.Length];
		for (int i = 0; i < members.Length; ++i)
			prev_member[i] = newMembers[i];

		float combatPower = 0;

		for (int i = 0; i < prev_member.Length; ++i)
		{
			// combatPower 측정 
			if (Global.IsInvalidValue(prev_member[i]))
				continue;

			InventoryCreatureData unit = InventoryCreatureManager.instance.GetItem(prev_member[i]);
			if (unit != null)
			{
				combatPower += GameRule.GetCombatPower(unit, false);
			}
		}

		// After sending, if the defense manager reports zero members, the same copy is also
		// registered as the defense lineup; otherwise the defense team is left as it is.
		NetworkManager.instance.SendReqRegisterPVP(prev_member, combatPower);

		//공격대전시 산신령이 아직 미등록이라면
		if (PVPManager.instance.myPVPDefenseTeam.GetMemberCount() == 0)
		{
			//공격자정보로 방어대도 등록시킨다
			NetworkManager.instance.SendReqRegisterPVPDefense(prev_member);
		}
	}
	#endregion
	
	
	#region Member Info
	
	/// <summary>
	/// Counts valid IDs at indexes 0 to 3, since the played team index is always 0.
	/// </summary>
	public int GetMemberCount()
	{
		int count = 0;
		for (int i = 0; i < maxTeamMemberCount; ++i)	// maxTeamCountMemeberCount를 사용해도 동일. 개념이 다른데 값이 같음. and 변경될 일도 없음
		{
			int index = playedTeamIndex * maxTeamMemberCount + i;
			if (Global.IsValidValue(members[index]))
				count++;
		}
		return count;
	}
	
	/// <summary>
	/// Resolves through the inventory, so a slot whose creature is no longer there counts in
	/// GetMemberCount but yields null here and adds nothing to the totals.
	/// </summary>
	public InventoryCreatureData GetCreatureDataAt(int memberIndex)		// "tamer"
	{
		long creatureInstanceID = GetMember(playedTeamIndex, memberIndex);
		if (Global.IsInvalidValue(creatureInstanceID))
			return null;

		return InventoryCreatureManager.instance.GetItem(creatureInstanceID);
	}
	
	/// <summary>
	/// Empty or unresolved slots are dropped, so positions need not match slot numbers.
	/// </summary>
	public List<InventoryCreatureData> GetAllCreatureDatas()
	{
		List<InventoryCreatureData> ret = new List<InventoryCreatureData>();
		
		for (int i = 0; i < maxTeamMemberCount; ++i)
		{
			InventoryCreatureData data = GetCreatureDataAt(i);
			if (data != null)
				ret.Add(data);
		}
		
		return ret;
	}
	#endregion
	
	
	#region CombatPower
	/// <summary>
	/// 팀의 전투력을 반환
	/// </summary>
	/// <returns></returns>
	public int GetTeamCP()
	{
		// Empty slots are skipped, so an empty team gives 0.
		int cp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			cp += GameRule.GetCombatPower(unitFigure, false);
		}
		return cp;
	}
	#endregion
	
	#region HPAP
	/// <summary>
	/// 팀의 HP, AP 반환
	/// </summary>
	/// <returns></returns>
	public float GetTeamHP()
	{
		float hp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			hp += StatContainer.CalculateMaxHp(unitFigure, null, null, null);
		}
		return hp;
	}
	
	public float GetTeamAP()
	{
		float ap = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			ap += StatContainer.CalculateAP(unitFigure, null, 0f, 0f, null, null);
		}
		return ap;
	}
	
	public float GetSimplicityTeamHP()
	{
		float hp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			hp += StatContainer.GetBaseMaxHPAtLevel(unitFigure, null);
		}
		return hp;
	}
	
	public float GetSimplicityTeamAP()
	{
		float ap = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			ap += StatContainer.GetBaseAPAtLevel(unitFigure, null);
		}
		return ap;
	}
	#endregion
	
	#region Tyep Check
	
	/// <summary>
	/// Returns on the first matching member; false when no slot resolves.
	/// </summary>
	public bool HasMemberOfJobType( JobType jobType )
	{
		for (int i = 0; i < maxTeamMemberCount; ++i)
		{
			InventoryCreatureData data = GetCreatureDataAt(i);
			if (data != null && data.jobType == jobType)
				return true;
		}
		return false;
	}
	#endregion

    /// <summary>
    /// True when GetVisitCache returns a non-null entry for userId.
    /// </summary>
    public bool IsExistVisitCacheData(long userId)
    {
        if (GetVisitCache(userId) == null)
            return false;
        else
            return true;
    }
}

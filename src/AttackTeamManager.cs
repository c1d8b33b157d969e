/// <summary>
/// The lord's attack teams for the campaign and most dungeons: five teams of five creatures
/// (stored flat, team by team, as the server sends them), their names, and which team plays.
/// </summary>
public class AttackTeamManager : TeamManager
{
	private const int TeamCount = 5;
	private const int TeamMemberCount = 5;

	private static readonly AttackTeamManager _instance = new AttackTeamManager();
	public static AttackTeamManager instance
	{
		get { return _instance; }
	}

	private readonly string[] _teamNames = new string[TeamCount];

	private AttackTeamManager()
	{
		maxTeamCount = TeamCount;
		maxTeamMemberCount = TeamMemberCount;
		myMembers = new long[TeamCount * TeamMemberCount];
		members = myMembers;
		Clear();
	}

	/// <summary>Names a team as the server holds it ("-1" for a team never named).</summary>
	public void SetTeamName(int teamIndex, string teamName)
	{
		if (teamIndex < 0 || teamIndex >= TeamCount)
			return;

		_teamNames[teamIndex] = teamName;
	}

	/// <summary>The team's name as the server holds it ("-1" or null for a team never named).</summary>
	public string GetTeamName(int teamIndex)
	{
		return teamIndex < 0 || teamIndex >= TeamCount ? null : _teamNames[teamIndex];
	}

	/// <summary>The first team that holds this creature, or -1.</summary>
	public int GetTeamIndexInAttackTeam(long instanceID)
	{
		for (int teamIndex = 0; teamIndex < TeamCount; teamIndex++)
		{
			if (GetMemberIndex(teamIndex, instanceID) >= 0)
				return teamIndex;
		}
		return -1;
	}

	/// <summary>Whether the playing team holds a creature of this kind (data id).</summary>
	public bool IsEquipCreature(int creatureDataID)
	{
		for (int memberIndex = 0; memberIndex < TeamMemberCount; memberIndex++)
		{
			InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(GetMember(playedTeamIndex, memberIndex));
			if (creature != null && creature.dataId == creatureDataID)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Puts the lord's creature of this kind (data id) into the first team's first empty slot
	/// (the last slot when none is empty) and saves the teams with the server.
	/// </summary>
	public void SendForceSetMemberInTeam(int creatureDataID)
	{
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureDataID);
		if (creature == null || HaveMemberAnyTeam(creature.instanceId))
			return;

		int memberIndex = GetMemberIndexAsEmpty(0);
		if (memberIndex < 0)
			memberIndex = TeamMemberCount - 1;

		long[] attackTeams = (long[])myMembers.Clone();
		attackTeams[memberIndex] = creature.instanceId;
		NetworkManager.instance.SendSaveAttackTeam(0, attackTeams);
	}
}

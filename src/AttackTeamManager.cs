public class AttackTeamManager : TeamManager
{
	public static AttackTeamManager instance;
}

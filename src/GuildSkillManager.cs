public class GuildSkillManager
{
	public static GuildSkillManager instance;
}

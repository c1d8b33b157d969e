public class CrystalSkillManager
{
	public static CrystalSkillManager instance;
}

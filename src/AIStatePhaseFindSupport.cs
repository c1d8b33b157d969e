/// <summary>
/// Support with one skill on the unit's own camp, moving when needed.
/// </summary>
public class AIStatePhaseFindSupport : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseFindSupport(int skillIdx, bool useportal)
		: base(skillIdx, skillIdx, 0, true, true, useportal)
	{
	}

	public override bool Execute(CharactersAI ai)
	{
		camps.Clear();
		camps.Add(ai.owner.camp);
		return base.Execute(ai);
	}
}

/// <summary>
/// The turn of a charmed, confused or provoked unit with its first skill: a provoked unit goes
/// for the one who provoked it, a charmed one for its own allies, a confused one for anyone.
/// </summary>
public class AIStatePhaseAbNormalFindTarget : AIStatePhaseFindSkillTarget
{
	public AIStatePhaseAbNormalFindTarget()
		: base(0, 0, 0, false, true, false)
	{
	}

	public override bool Execute(CharactersAI ai)
	{
		Character owner = ai.owner;
		StatusEffectContainer effects = owner.effects;
		camps.Clear();
		appointedTarget = null;
		if (effects.IsProvoked)
		{
			appointedTarget = effects.GetTakableEffect(SkillEffectType.Provoked).caster;
		}
		else if (effects.IsCharmed)
		{
			camps.Add(owner.camp);
		}
		else
		{
			camps.Add(owner.camp);
			camps.Add(owner.opponentCamp);
		}

		return base.Execute(ai);
	}

	protected override bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		return target != ai.owner;
	}
}

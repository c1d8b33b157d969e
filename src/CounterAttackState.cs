/// <summary>
/// A counter attack (tile, skill) made in answer to an attack.
/// </summary>
public class CounterAttackState : AttackState
{
	public override void Awake(params object[] parameters)
	{
		if (parameters != null && parameters.Length == 2)
		{
			base.Awake(parameters[0], parameters[1], SkillAttackType.Counter);
			return;
		}

		base.Awake(parameters);
	}
}

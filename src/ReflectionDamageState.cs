/// <summary>
/// Damage reflected back on the member (amount, cause, effect string), taken when its turn in
/// the queue comes.
/// </summary>
public class ReflectionDamageState : GameState
{
	private float damage;
	private StatChangeSet.Change.Cause cause;
	private string effectString;

	public override bool IsEndable()
	{
		return true;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		damage = (float)parameters[0];
		cause = (StatChangeSet.Change.Cause)parameters[1];
		effectString = parameters[2] as string;
	}

	public override void Start()
	{
		base.Start();

		this.Exit();

		if (CheckNullException() && !this.owner.stats.IsDead())
			this.owner.stats.DamagedByReflection(this.owner, damage, cause, effectString);
	}
}

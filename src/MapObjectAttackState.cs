/// <summary>
/// A map object's attack on its own tile (tile, from an event, optional attack type); the event
/// flag only picks the exit handler, so the attack takes the tile and the attack type.
/// </summary>
public class MapObjectAttackState : AttackState
{
	public override void Awake(params object[] parameters)
	{
		if (parameters != null && parameters.Length == 3)
		{
			base.Awake(parameters[0], null, parameters[2]);
			return;
		}

		if (parameters != null && parameters.Length == 2)
		{
			base.Awake(parameters[0]);
			return;
		}

		base.Awake(parameters);
	}
}

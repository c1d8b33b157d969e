/// <summary>
/// A map object's scripted move; the event gives the facing as a DirectionType, which the walk
/// reads as a number.
/// </summary>
public class MapObjectEventMoveState : EventMoveState
{
	public override void Awake(params object[] parameters)
	{
		if (parameters == null || parameters.Length != 3)
		{
			base.Awake(parameters);
			return;
		}

		base.Awake(parameters[0], (int)(DirectionType)parameters[1], parameters[2]);
	}
}

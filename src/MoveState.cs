/// <summary>
/// A member's walk to the tile chosen for its move: the scripted walk with the camera following
/// at normal speed, ending facing the way the member faced.
/// </summary>
public class MoveState : EventMoveState
{
	public override void Awake(params object[] parameters)
	{
		GameMapTile destination = (parameters != null && parameters.Length >= 1) ? parameters[0] as GameMapTile : null;

		movestateinfo info = new movestateinfo();
		info.movespeed = 1f;
		info.IsCamera = true;

		base.Awake(destination, (int)this.owner.assets.direction, info);
	}
}

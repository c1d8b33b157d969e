using UnityEngine;

/// <summary>
/// Moves a member through a portal: from the tile passed in (or its own) to the portal's linked
/// tile, or straight to the tile passed in when it links nowhere.
/// </summary>
public class TeleportState : GameState
{
	private GameMapTile destination;

	public override bool IsEndable()
	{
		return false;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		GameMapTile tile = (parameters != null && parameters.Length >= 1) ? parameters[0] as GameMapTile : null;
		if (tile == null && this.owner != null)
			tile = this.owner.assets.tile;

		destination = (tile != null && tile.linkedTile != null) ? tile.linkedTile : tile;
	}

	public override void Start()
	{
		base.Start();

		if (CheckNullException() && destination != null && !destination.IsEqualTile(this.owner.assets.tile))
		{
			EffectManager.PlayEffect(EffectId.Teleport, this.ownerGo);
			this.owner.assets.tile = destination;
			this.owner.assets.ResetPositionOnTile();
			this.owner.transform.localPosition = Vector3.zero;
			GameCamera.MoveTo(destination);
		}

		this.Exit();
	}
}

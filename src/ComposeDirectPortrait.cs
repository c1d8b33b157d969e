using UnityEngine;

/// <summary>
/// The portrait of a creature in the compose directions.
/// </summary>
public static class ComposeDirectPortrait
{
	public static void Show(UISprite sprite, int creatureID)
	{
		CreatureData creature = CreatureDataManager.GetData(creatureID);
		string icon = creature == null ? string.Empty : creature.creatureIcon;
		sprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, icon);
		sprite.spriteName = icon;
	}
}

using UnityEngine;

/// <summary>
/// The boss appearance direction: the boss's name and portrait with its sound; it closes itself
/// after a while, which its watchers take as the end of the direction.
/// </summary>
public class BossAppearGUI : WindowGUI
{
	private const float ShowSeconds = 2.5f;

	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UISprite uiPortrait;

	private float closeTime;

	public void UpdateDisplay(int creatureID, SoundEffectEventActionType soundType)
	{
		CreatureData creature = CreatureDataManager.GetData(creatureID);
		uiNameLabel.text = creature == null ? string.Empty : creature.name;
		if (creature != null)
		{
			uiPortrait.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creature.creatureIcon);
			uiPortrait.spriteName = creature.creatureIcon;
		}

		OpenWindow();
		SoundManager.instance.PlaySoundAcionEvent(soundType, gameObject);
		closeTime = Time.time + ShowSeconds;
	}

	protected override void Update()
	{
		if (closeTime > 0f && Time.time >= closeTime)
		{
			closeTime = 0f;
			CloseWindow();
		}
	}
}

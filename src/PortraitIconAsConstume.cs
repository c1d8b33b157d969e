using UnityEngine;

/// <summary>
/// Portrait icon of a costume: the costume's illustration. dataID is the costume number.
/// </summary>
public class PortraitIconAsConstume : PortraitIconBase
{
	/// <summary>
	/// A tap selects the costume, as the equipment and rune icons hook theirs.
	/// </summary>
	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnSelectIcon;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
	}

	public override void UpdateDisplay(CostumeData costumeData)
	{
		base.UpdateDisplay(costumeData);
		if (costumeData == null)
			return;

		dataID = costumeData.costumeNumber;
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumeData.costumeIcon);
		uiCreatureIlust.spriteName = costumeData.costumeIcon;
	}
}

using UnityEngine;

/// <summary>
/// Portrait icon of a hero: its illustration with the name group (name over it), the gene count
/// and selection of the gene laboratory, and the marks for an owned hero, a buff event and the
/// dimension stats.
/// </summary>
public class PortraitIconAsPlayer : PortraitIconBase
{
	[SerializeField]
	private GameObject uiNameGroup;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private GameObject uiNoRatioMark;
	[SerializeField]
	private GameObject uiIllustBG;
	[SerializeField]
	private GameObject uiGeneGroup;
	[SerializeField]
	private UILabel uiGeneCountLabel;
	[SerializeField]
	private GameObject uiGeneSelectMark;
	[SerializeField]
	private GameObject uiBuffEventIcon;
	[SerializeField]
	private GameObject uiDimensionStat;
	[SerializeField]
	private GameObject uiRetentionMark;

	private bool isGeneSelected;

	private static void SetActive(GameObject go, bool active)
	{
		if (go != null)
			go.SetActive(active);
	}

	/// <summary>
	/// Shows the hero with its name; isNoRatio marks a hero that cannot come out (a ratio of zero).
	/// </summary>
	public void UpdateDisplayAtNameGroup(CreatureData data, bool isNoRatio = false)
	{
		if (data == null)
			return;

		dataID = data.creatureId;
		UpdateDisplay(data);
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.creatureIcon);
		uiCreatureIlust.spriteName = data.creatureIcon;
		if (uiNameLabel != null)
			uiNameLabel.text = data.name;
		SetActive(uiNameGroup, true);
		SetActive(uiNoRatioMark, isNoRatio);
	}

	public void UpdateDisplayAtNameGroup(bool isShow)
	{
		SetActive(uiNameGroup, isShow);
	}

	public void UpdateDisplayAtIllustBG(bool isShow)
	{
		SetActive(uiIllustBG, isShow);
	}

	public void SetGeneCount(int count)
	{
		SetActive(uiGeneGroup, true);
		if (uiGeneCountLabel != null)
			uiGeneCountLabel.text = count.ToString();
	}

	public void HideGene()
	{
		SetActive(uiGeneGroup, false);
	}

	/// <summary>
	/// Selects the hero's gene; a second select of a selected gene takes it back. Returns whether
	/// it is selected now.
	/// </summary>
	public bool UpdateGeneSelect(bool select)
	{
		isGeneSelected = select && !isGeneSelected;
		SetActive(uiGeneSelectMark, isGeneSelected);
		return isGeneSelected;
	}

	public void UpdateBuffEventIcon(bool isShow)
	{
		SetActive(uiBuffEventIcon, isShow);
	}

	public void UpdateDimensionStat(bool isShow)
	{
		SetActive(uiDimensionStat, isShow);
	}

	/// <summary>
	/// Marks a hero the player owns already.
	/// </summary>
	public void UpdateRetention(bool isOwned)
	{
		SetActive(uiRetentionMark, isOwned);
	}
}

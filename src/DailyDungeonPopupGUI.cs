using UnityEngine;

/// <summary>
/// Daily dungeon popup of a region: shows the region's name and kind; the region button is the tutorial's target.
/// </summary>
public class DailyDungeonPopupGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiRegionButton;

	[SerializeField]
	private UILabel uiTitleLabel;

	private RegionType regionType;

	private int regionId;

	public void UpdateDisplay(RegionType type, int id)
	{
		regionType = type;
		regionId = id;
		RegionData region = RegionDataManager.GetData(regionId);
		uiTitleLabel.text = region != null ? region.regionName : string.Empty;
		uiRegionButton.gameObject.SetActive(regionType == RegionType.DailyDungeon);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.NeptisRegionInMenuButton:
				target = uiRegionButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}

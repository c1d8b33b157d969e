using UnityEngine;

/// <summary>
/// Popup of a new PvP season: names the top lord of the season that ended.
/// </summary>
public class PVPNewSeasonOpenPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiPastSeasonTopLabel;

	public void SetData(string pastSeasonTop)
	{
		uiPastSeasonTopLabel.text = pastSeasonTop;
	}
}

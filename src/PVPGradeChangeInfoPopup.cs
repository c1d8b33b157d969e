using UnityEngine;

/// <summary>
/// Popup of a PvP grade change: the new grade's emblem and whether it went up or down.
/// </summary>
public class PVPGradeChangeInfoPopup : WindowGUI
{
	[SerializeField]
	private UISprite uiGradeSprite;

	[SerializeField]
	private GameObject uiUpTitle;

	[SerializeField]
	private GameObject uiDownTitle;

	public void SetGrade(int grade, bool isUp)
	{
		uiGradeSprite.spriteName = string.Format("PVP_Grade_{0:D2}", grade);
		uiUpTitle.SetActive(isUp);
		uiDownTitle.SetActive(!isUp);
	}
}

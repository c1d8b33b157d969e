using UnityEngine;

/// <summary>
/// Portrait icon of a monster, with its count and level labels.
/// </summary>
public class PortraitIconAsMonster : PortraitIconBase
{
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private GameObject uiLevelGroup;

	public void UpdateDisplayAtCount(int count)
	{
		uiCountLabel.text = string.Format("x{0}", count);
		uiCountLabel.gameObject.SetActive(count > 0);
	}

	/// <summary>
	/// Shows or hides the level over the icon.
	/// </summary>
	public void HideLevelOnOff(bool isShow)
	{
		uiLevelGroup.SetActive(isShow);
	}
}

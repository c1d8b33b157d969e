using UnityEngine;

/// <summary>
/// Portrait icon of an item or a currency, with its count and a background behind it.
/// </summary>
public class PortraitIconAsItem : PortraitIconBase
{
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private GameObject uiBackground;

	public void UpdateDisplayAtCount(int count)
	{
		uiCountLabel.text = string.Format("x{0}", count);
		uiCountLabel.gameObject.SetActive(count > 0);
	}

	public void UpdateDisplayAtBackground(bool isShow)
	{
		uiBackground.SetActive(isShow);
	}
}

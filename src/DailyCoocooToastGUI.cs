using UnityEngine;

/// <summary>
/// Toast of a coocoo gift delivery: which delivery and how many gifts remain.
/// </summary>
public class DailyCoocooToastGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiCountLabel;

	[SerializeField]
	private GameObject[] uiTypeIcons;

	public void SetToastType(MonthlyDeliveryType type, int count)
	{
		for (int i = 0; i < uiTypeIcons.Length; i++)
			uiTypeIcons[i].SetActive(i == (int)type);
		uiCountLabel.text = count.ToString();
	}
}

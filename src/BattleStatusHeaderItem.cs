using UnityEngine;

/// <summary>
/// A header row of the battle status list: the name of one game mode.
/// </summary>
public class BattleStatusHeaderItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiTitle;

	public void SetData(string text)
	{
		uiTitle.text = text;
	}
}

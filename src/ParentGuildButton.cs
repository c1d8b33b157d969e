using UnityEngine;

/// <summary>
/// The lobby's corner button of a visited guild: it shows that guild's flag, or no flag.
/// </summary>
public class ParentGuildButton : MonoBehaviour
{
	[SerializeField]
	private PortraitIconAsGuildFlagSmall uiGuildFlag;

	public void UpdateGuildMark(string[] markData)
	{
		uiGuildFlag.gameObject.SetActive(true);
		uiGuildFlag.UpdateGuildMark(markData);
	}

	public void OffButtonMark()
	{
		uiGuildFlag.gameObject.SetActive(false);
	}
}

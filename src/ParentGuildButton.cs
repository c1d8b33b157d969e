using UnityEngine;

/// <summary>
/// The lobby's corner button of a visited guild: it shows that guild's flag, or no flag.
/// </summary>
public class ParentGuildButton : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private PortraitIconAsGuildFlagSmall uiGuildFlag;
#pragma warning restore 649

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

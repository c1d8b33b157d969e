using UnityEngine;

/// <summary>
/// Nickname popup; in name-change mode it shows the change title instead of the first-naming one.
/// </summary>
public class ShopNickNamePopup : WindowGUI
{
	[SerializeField]
	private GameObject uiCreateTitle;

	[SerializeField]
	private GameObject uiChangeTitle;

	public void UpdateNameChangeMode(bool isChange)
	{
		uiChangeTitle.SetActive(isChange);
		uiCreateTitle.SetActive(!isChange);
	}
}

using UnityEngine;

/// <summary>
/// The world boss lobby. While the rowing mini game runs its buttons take no touches.
/// </summary>
public class WorldBossLobbyGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private Collider[] uiLobbyButtons;
#pragma warning restore 649

	public void SetButtonEventsWhileRowing(bool isRowing)
	{
		for (int i = 0; i < uiLobbyButtons.Length; i++)
		{
			if (uiLobbyButtons[i] != null)
				uiLobbyButtons[i].enabled = !isRowing;
		}
	}
}

using UnityEngine;

/// <summary>
/// The direction of an equipment smelt or transcend: the same effect object shows the group of
/// the one being played.
/// </summary>
public class ComposeDirectEquipSmeltGUI : MonoBehaviour
{
	[SerializeField]
	private GameObject uiSmeltGroup;
	[SerializeField]
	private GameObject uiTranscendGroup;

	public void SetSmeltDirect()
	{
		uiTranscendGroup.SetActive(false);
		uiSmeltGroup.SetActive(true);
	}

	public void SetTranscendDirect()
	{
		uiSmeltGroup.SetActive(false);
		uiTranscendGroup.SetActive(true);
	}
}

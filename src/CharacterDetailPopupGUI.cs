/*
 * The popup is filled and opened in one call, UpdatePopup, from the character's name and stats.
 * Awake wires the close button, which plays the OK sound and closes the window. The tutorial gets
 * that same button as its target only through OnRegisterEventButton.
 */
using UnityEngine;

/// <summary>
/// Detail popup of a character on the map: name, level and hit points; the close button shuts it
/// and is the tutorial's target.
/// </summary>
public class CharacterDetailPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiNameLabel;

	[SerializeField]
	private UILabel uiLevelLabel;

	[SerializeField]
	private UILabel uiHPLabel;

	[SerializeField]
	private GameObject uiBackground;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void UpdatePopup(Character character)
	{
		uiNameLabel.text = character.creatureName;
		uiLevelLabel.text = character.stats.level.ToString();
		// Current over maximum hit points, so a character with 30 of 120 reads "30/120".
		uiHPLabel.text = string.Format("{0}/{1}", character.stats.hp, character.stats.maxHp);
		OpenWindow();
	}

	public void HideBackground(bool hide)
	{
		uiBackground.SetActive(!hide);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actionType)
	{
		// The button goes to the tutorial only in the close-detail phase while it is shown;
		// otherwise eventBtn is left as it was.
		if (actionType == TutorialActionBtnPhase.CloseDetailCreatureInfo && uiCloseButton.gameObject.activeSelf)
			eventBtn.SetEventGameObject(uiCloseButton.gameObject, uiCloseButton.transform.parent, -1, true, true);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The guild skills, opened by the guild lobby's skill button: each skill of the guild skill table
/// with its name and description; the close button closes it.
/// </summary>
public class GuildSkillInfoPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiSkillList;	// a skill's name, then its description, for each skill
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		List<string> lines = new List<string>();
		foreach (GuildSkillInfo skill in GuildSkillInfoManager.instance.data)
		{
			lines.Add(skill.skillName);
			lines.Add(skill.skillDesc);
		}
		uiSkillList.text = string.Join("\n", lines.ToArray());
		return base.OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}

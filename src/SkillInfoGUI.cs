/*
 * Shows a skill popup with name, target and effect labels for several sources: character, lord,
 * guild and crystal skills, plus plain text. Each Update method fills the three labels, sets
 * uiGameGUI.isShowPopup and opens the window. CloseWindow clears that flag before delegating to
 * WindowGUI, but only when the window was actually open. ShowOnlyText reuses the window for
 * arbitrary text by first clearing it through HideSkillInfo.
 */
using UnityEngine;

public class SkillInfoGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private UILabel uiSkillName;
	[SerializeField] private UILabel uiSkillTarget;
	[SerializeField] private UILabel uiSkillEffect;
	[SerializeField] private GameObject[] uiAnchorObjects;
#pragma warning restore 649

	//------------------------------------------------------------------------------------
	bool		isOrigPositionBackup	= false;
	Vector3 origionPosition = Vector3.zero;

	//====================================================================================
	#region MonoBehaviour
	protected override void	Awake()		               {	}
	protected override void	OnEnable()	               {	}
	protected override void	OnDisable()	               {	}
	protected override void	Start()		               {	}
	protected override void	OnDestroy()	               {	}
	//====================================================================================
	#endregion

	//------------------------------------------------------------------------------------
	public override bool CloseWindow()
	{
		// Only an open window clears isShowPopup; closing a window that is already closed leaves
		// the flag as it is.
		if (isOpened && GUIManager.instance != null && GUIManager.instance.uiGameGUI != null)
		{
			GUIManager.instance.uiGameGUI.isShowPopup = false;
		}

		return base.CloseWindow();
	}
	//------------------------------------------------------------------------------------
	public void ChangeUIMode()
	{
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);
	}
	//------------------------------------------------------------------------------------
	public void UpdateSkillInfo(Skill skill, Character owner)
	{
		// A missing skill or owner closes the popup instead of showing partial text.
		if (skill == null || owner == null)
		{
			CloseWindow();

			return;
		}

		// The local position is captured only on the first valid call; later calls keep that first
		// value.
		if( !isOrigPositionBackup )
		{
			origionPosition		= transform.localPosition;
			isOrigPositionBackup	= true;
		}
		
		uiSkillName.text = skill.data.skillName;
		// The target label is a localized format string, filled with the localized name of the
		// skill's target type.
		uiSkillTarget.text = string.Format(StringTableManager.GetString(UIText.BattleSkillTarget),StringTableManager.GetString((SkillTargetType)skill.data.skillTarget));
		// The level depends on the owner. The effect text is built from the skill data, the
		// owner's instanceID and that level.
		byte skillLevel = GameRule.instance.GetSkillLevel(skill.data, owner);
        uiSkillEffect.text = SkillStringManager.SkillString(skill.data, owner.instanceID, skillLevel);
	
		GUIManager.instance.uiGameGUI.isShowPopup = true;

		OpenWindow();
	}

	//------------------------------------------------------------------------------------
	public void UpdateLordSkillInfo(ActiveData lordSkill)
	{
		uiSkillName.text = lordSkill.name;
		uiSkillEffect.text = lordSkill.desc;
		uiSkillTarget.text = string.Format("{0}", StringTableManager.GetString((LordSkillTartgetType)lordSkill.skillTarget));

		GUIManager.instance.uiGameGUI.isShowPopup = true;

		OpenWindow();
	}
	//------------------------------------------------------------------------------------
	public void UpdateGuildSkillInfo(GuildSkillInfo GuildInfo)
	{
		uiSkillName.text = GuildInfo.skillName;
		// Guild skills show the skill name in the target label too, as UpdateCrystalSkillInfo
		// does.
		uiSkillTarget.text = GuildInfo.skillName;
		uiSkillEffect.text = StringTableManager.instance.GuildSkillBattleText(GuildInfo.guildSkillId);

		GUIManager.instance.uiGameGUI.isShowPopup = true;

		OpenWindow();
	}

	//------------------------------------------------------------------------------------
	public void UpdateCrystalSkillInfo( CrystalSkillInfo skillInfo, int skillLevel)
	{
		uiSkillName.text = skillInfo.skillName;
		uiSkillTarget.text = skillInfo.skillName;
		uiSkillEffect.text = SkillStringManager.CrystalSkillString(skillInfo, skillLevel);

		GUIManager.instance.uiGameGUI.isShowPopup = true;

		OpenWindow();
	}

	//------------------------------------------------------------------------------------
	public void ShowOnlyText(string title, string text)
	{
		// Clears all labels and closes the window first, which resets isShowPopup if the window
		// was open. Unlike the Update methods, this one does not set the flag again.
		HideSkillInfo();

		uiSkillName.text = title;
		uiSkillEffect.text = text;
		uiSkillTarget.text = string.Empty;

		OpenWindow();
	}

	//------------------------------------------------------------------------------------
	public void HideSkillInfo()
	{
		uiSkillName.text = string.Empty;
		uiSkillEffect.text = string.Empty;
		uiSkillTarget.text = string.Empty;
		
		CloseWindow();
	}
}

using UnityEngine;

/// <summary>
/// A button of the battle's action row (a skill, move, end turn or portal): On is selected, Off is
/// usable, None is not usable now. A skill button also shows its skill's icon, mana cost, cool
/// time and the marks for lack of mana, auto move, auto use and the awakening skill. Its name ends
/// with the skill slot it stands for, which the action row reads on a press.
/// </summary>
public class ActionButton : SpriteOnOff
{
	[SerializeField]
	private UISprite uiSkillIcon;
	[SerializeField]
	private UILabel uiManaLabel;
	[SerializeField]
	private UILabel uiCoolTimeLabel;
	[SerializeField]
	private GameObject uiLockMark;
	[SerializeField]
	private GameObject uiSelectNoneMark;
	[SerializeField]
	private GameObject uiManaLackMark;
	[SerializeField]
	private GameObject uiAutoMoveMark;
	[SerializeField]
	private GameObject uiAutoUseMark;
	[SerializeField]
	private GameObject uiAwakeningMark;
	[SerializeField]
	private GameObject uiQuestMark;

	private bool _isLock;

	/// <summary>
	/// A locked button has no skill in its slot; it stays None.
	/// </summary>
	public bool isLock
	{
		get { return _isLock; }
		set
		{
			_isLock = value;
			SetMarkActive(uiLockMark, value);
			if (value)
				ActionButtonNone();
		}
	}

	private static void SetMarkActive(GameObject mark, bool active)
	{
		if (mark != null)
			mark.SetActive(active);
	}

	public void ActionButtonOn()
	{
		SetMarkActive(uiSelectNoneMark, false);
		state = ButtonState.On;
		PlayTweenAtOn(true);
	}

	public void ActionButtonOff()
	{
		SetMarkActive(uiSelectNoneMark, false);
		PlayTweenAtOn(false);
		state = ButtonState.Off;
	}

	public void ActionButtonNone()
	{
		SetMarkActive(uiSelectNoneMark, false);
		state = ButtonState.None;
	}

	/// <summary>
	/// Not usable, but picked: the None look with the selection mark.
	/// </summary>
	public void ActionButtonNoneWithSelect()
	{
		state = ButtonState.None;
		SetMarkActive(uiSelectNoneMark, true);
	}

	/// <summary>
	/// On goes Off and Off goes On; a None button stays as it is.
	/// </summary>
	public void Toggle()
	{
		if (state == ButtonState.On)
			ActionButtonOff();
		else if (state == ButtonState.Off)
			ActionButtonOn();
	}

	public void SetSkillIcon(string iconName)
	{
		if (uiSkillIcon == null)
			return;

		uiSkillIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(iconName));
		uiSkillIcon.spriteName = iconName;
	}

	/// <summary>
	/// Shows the skill of a slot; the quest style marks a skill a tutorial quest keeps from use.
	/// </summary>
	public void UpdateDisplay(int skillIndex, Skill skill, bool isQuestSkill)
	{
		gameObject.name = "CastButton" + skillIndex;
		isLock = false;

		SkillData data = skill.data;
		if (data.IsAwakeningSkill && uiSkillIcon != null)
		{
			uiSkillIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.iconName);
			uiSkillIcon.spriteName = data.iconName;
		}
		else
		{
			SetSkillIcon(data.iconName);
		}
		SetMana(skill.neededMp);
		SetMarkActive(uiQuestMark, isQuestSkill);
		SetAutoUse(skill);
	}

	public void SetMana(int mana)
	{
		if (uiManaLabel != null)
			uiManaLabel.text = mana.ToString();
	}

	public void SetManaEnoughState(bool isEnough)
	{
		SetMarkActive(uiManaLackMark, !isEnough);
	}

	/// <summary>
	/// Castable, but no target in reach: a press walks toward one first.
	/// </summary>
	public void SetAutoMoveState(bool isAutoMove)
	{
		SetMarkActive(uiAutoMoveMark, isAutoMove);
	}

	public void SetAutoUse(Skill skill)
	{
		SetMarkActive(uiAutoUseMark, skill.useInAutoMode);
	}

	public void SetAwakeningSkillEnable(bool isEnable, Skill skill)
	{
		SetMarkActive(uiAwakeningMark, isEnable && skill.IsAwakeningSkill);
		if (skill.IsAwakeningSkill)
			SetMarkActive(uiManaLackMark, false);
	}

	/// <summary>
	/// The member's turn starts: the skill's remaining cool time and mana state show.
	/// </summary>
	public void StartTurn(Character member, Skill skill)
	{
		if (uiCoolTimeLabel != null)
		{
			int coolTime = skill.remainCooltime;
			uiCoolTimeLabel.text = coolTime > 0 ? coolTime.ToString() : string.Empty;
			uiCoolTimeLabel.gameObject.SetActive(coolTime > 0);
		}
		SetManaEnoughState(!skill.IsNotEnoughMp);
		SetAutoUse(skill);
	}

	/// <summary>
	/// The member's turn ends: the button goes back to not usable, without its move and select marks.
	/// </summary>
	public void EndTurn(Character member, Skill skill)
	{
		ActionButtonNone();
		SetAutoMoveState(false);
		SetAwakeningSkillEnable(false, skill);
	}
}

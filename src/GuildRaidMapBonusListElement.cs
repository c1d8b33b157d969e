/*
 * Shows one dungeon passive skill in the map bonus list: its name, description, precondition text
 * and icon. It also shows an on/off state for whether the skill is invoked and an optional focus
 * highlight. Clicking the row opens GuildRaidMapBonusPopupGUI in focus mode, unless that popup is
 * already open.
 */
using UnityEngine;

public class GuildRaidMapBonusListElement : cUIScrollListBase 
{
	[SerializeField]private UILabel  uiEffectTitle;
	[SerializeField]private UILabel  uiEffectDesc;
	[SerializeField]private UILabel  uiEffectCondition;
	[SerializeField]private UISprite uiEffectIcon;
	[SerializeField]private SpriteOnOff uiEffectOnoff;

	[SerializeField]private GameObject uiFocusObject;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnClickElement;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnClickElement;
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	public void UpdateDisplay(SkillData skillData, bool isInvoke, bool isFocus=false)
	{
		bool isRed=true;

		uiEffectTitle.text=skillData.skillName;
		uiEffectDesc.text=SkillStringManager.SkillString(skillData, -1L, 1);
		uiEffectCondition.text=skillData.precondition;
		uiEffectIcon.atlas=AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(skillData.iconName));
		uiEffectIcon.spriteName=skillData.iconName;
		if(isInvoke)
		{
			uiEffectOnoff.state=ButtonState.On;
		}
		else
		{
			uiEffectOnoff.state=ButtonState.Off;
		}

		if(uiFocusObject != null)
		{
			// isRed is always true, so the focus object shows only when isFocus and isInvoke are
			// both true.
			uiFocusObject.SetActive( isFocus && isInvoke==isRed );
		}
	}

	private void	OnClickElement(GameObject go)
	{
		// Rows shown inside the open popup therefore do nothing when clicked.
		if (GUIManager.instance.IsOpen(WindowType.GuildRaidMapBonusPopupGUI))
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidMapBonusPopupGUI);

		GuildRaidMapBonusPopupUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.GuildRaidMapBonusPopupGUI) as GuildRaidMapBonusPopupUI;
		// The popup is rebuilt with isFocus true, so invoked rows get the focus highlight.
		gui.UpdateMapBonus(true);
	}
}

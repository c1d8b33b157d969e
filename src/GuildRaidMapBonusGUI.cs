/*
 * Shows a row of skill icons for the current dungeon's passive bonuses whose guild raid invocation
 * condition holds, plus a detail button that opens GuildRaidMapBonusPopupGUI. The icons are filled
 * only once, with spriteCount acting as the "already filled" marker. Icon placement is mirrored
 * according to the dungeon UI side option, and ChangeUIMode reapplies it together with the anchor
 * switch.
 */
using UnityEngine;

public class GuildRaidMapBonusGUI : WindowGUI
{
	[SerializeField]private UISprite[] uiBuffIcons = new UISprite[5];
	[SerializeField]private UILabel  uiTitle;
	[SerializeField]private UIButton uiDetailbutton;

	[SerializeField]private GameObject[] uiAnchorObjects;

	private readonly Vector3 gapPosition=new Vector3(54f,0,0);

	private int spriteCount;

	protected override void Awake()
	{
		spriteCount = 0;
		uiTitle.text = StringTableManager.GetString(UIText.CommonBonus);
		UIEventListener.Get(uiDetailbutton.gameObject).onClick +=OnDetailButtonPressed;
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{

	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		spriteCount = 0;

		if(uiDetailbutton != null)
		{	
			UIEventListener.Get( uiDetailbutton.gameObject ).onClick -= OnDetailButtonPressed;
		}
	}	

	public override bool OpenWindow()
	{
		UpdateMapBonus();

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}


	private void	UpdateMapBonus()
	{
		// Fills only while spriteCount is zero. If no skill qualifies, it stays zero and the next
		// open tries again.
		if(spriteCount != 0) return;

		
		var skillIds = DungeonPassiveTableManager.GetSkillIds(DungeonManager.instance.curDungeonId);
		SkillData data = null;
		for(int i=0; i<skillIds.Count; ++i)
		{
			int id = skillIds[i];

			if(!GameRule.CheckGuildRaidPassiveSkillInvocationCondition(id))
			{
				continue;
			}

			data = SkillDataManager.GetData(id);
			if(data == null)
			{
				continue;
			}

			uiBuffIcons[spriteCount].atlas	  = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(data.iconName));
			uiBuffIcons[spriteCount].spriteName = data.iconName;
			uiBuffIcons[spriteCount].gameObject.SetActive(true);

			spriteCount++;
		}
		// Icons past the filled count are hidden.
		for(int i=spriteCount;i < uiBuffIcons.Length; ++i)
		{
			uiBuffIcons[i].gameObject.SetActive(false);
		}

		UpdateIconPosition();
	}

	private void	UpdateIconPosition()
	{
		DungeonUIMode dungeonUIMode = (DungeonUIMode)(GameConfig.instance.optionDungeonUI);
		
		Vector3 pos = Vector3.zero;
		// In Right mode icons run left to right from x = 0; otherwise they run right to left from
		// the far end. With 5 icons and a gap of 54, the offset is 216, so icon 0 sits at 216 and
		// icon 4 at 0.
		float posX_offset = gapPosition.x * (uiBuffIcons.Length - 1);
		if (dungeonUIMode == DungeonUIMode.Right) 
		{
			pos.x = 0;
		}
		else
		{
			pos.x = posX_offset;
		}
		
		for(int i=0;i< uiBuffIcons.Length; ++i)
		{
			if (dungeonUIMode == DungeonUIMode.Right)
			{
				pos.x = gapPosition.x * i;
			}
			else
			{
				pos.x = posX_offset - (gapPosition.x * i);
			}

			uiBuffIcons[i].transform.localPosition = pos;
		}
	}

	public void ChangeUIMode()
	{
		UpdateIconPosition();

		// 던전 좌우 UI 변경
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);
	}

	private void	OnDetailButtonPressed(GameObject go)
	{
		MenuButtonGUI menuButtonGUI = GUIManager.instance.GetWindow<MenuButtonGUI>( WindowType.MenuButtonGUI );
		// The popup is not opened while the menu reports battle exit as disabled, nor before the
		// stage game has started.
		if( menuButtonGUI.IsDisableExitBattle == true ) return;

		if( GameStage.instance.isStartGame == false ) return;
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.touchEffectManager.RemoveAllEffect();
		// The Create GUI event for the popup is raised before the popup itself is opened.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidMapBonusPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidMapBonusPopupGUI);
	}
}

/*
 * Fills a lobby portrait slot with either the lord or one inventory creature, and can lay a face
 * sprite over the shown illustration. UpdateDisplayLord picks the name and level text by the
 * current visit mode, and shows an experience gauge only in the player's own view.
 * UpdateDisplay(item) stores the creature data in fields that UpdateDisplayAtCreatureData and
 * UpdateDisplayAtStat then read. The On/Off state of uiCreatureOrLordOnOff records which of the
 * two was last shown. ShowFace reads that state to choose where face data is looked up, so it
 * should follow one of the two display calls.
 */
using UnityEngine;

public class AttackMemberInfoInLobby : PortraitIconBase
{
	[SerializeField] UISprite uiSilhouette = null;
	[SerializeField] UISprite uiFace = null;
	[SerializeField] UILabel uiLevel = null;
	[SerializeField] UISprite uiJobyType = null;
	[SerializeField] UISprite uiCombatType = null;
	[SerializeField] UILabel uiCreatureTitle = null;
	[SerializeField] UILabel uiCreatureName = null;
	[SerializeField] UILabel uiAttackPoint = null;
	
	/// <summary>
	/// Off while the lord is shown and On while a creature is shown; ShowFace branches on this
	/// state.
	/// </summary>
	[SerializeField] SpriteOnOff uiCreatureOrLordOnOff = null;
	
	// for Lord
	[SerializeField] UILabel uiLordLevel = null;		
	[SerializeField] UISlider uiLordEXPGauge = null;
	
	// for Creature or Equip
	[SerializeField] UISprite[] uiGrades = new UISprite[6];
	
	/// <summary>
	/// Set by UpdateDisplay(item) and read by the stat and illustration helpers, so both describe
	/// the last creature passed in.
	/// </summary>
	InventoryCreatureData invenCreatureData = null;
	CreatureData creatureData = null;
	
	void Awake()
	{
	}
	
	void OnEnable()
	{
		// Subscribing here and removing the same handler in OnDisable keeps a single click handler
		// attached, however often the object is toggled.
		UIEventListener.Get(this.gameObject).onClick += OnSelectIcon;
	}
	
	void OnDisable()
	{
		UIEventListener.Get(this.gameObject).onClick -= OnSelectIcon;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDestroy()
	{
	}
	
	public void UpdateDisplayLord()
	{
		// Off marks the slot as showing the lord, which ShowFace relies on later.
		uiCreatureOrLordOnOff.state = ButtonState.Off;
		
		uiCreatureTitle.text = StringTableManager.GetString(UIText.CommonLord);
		
		VisitMode visitMode = GUIManager.instance.visitMode;
		
		// Each case fills the name and level from a different source. Where a lookup can come back
		// null, the case clears both labels instead.
		switch(visitMode)
		{
			// Modes without their own case share None's path and show the player's own lord data.
			case VisitMode.None:
			default:
			{
				uiCreatureName.text = LordUserManager.instance.lordUser.nickName;
				uiLordLevel.text = string.Format(
					StringTableManager.GetString(UIText.LvPlusValue),
						LordUserManager.instance.lordData.lordLevel);
				
				break;
			}
			
			case VisitMode.Friend:
			{
				long lordUserId = GUIManager.instance.visitingLordID;
				GameUserInfo friend = FriendManager.instance.GetFriend(FriendType.Game, lordUserId);
				uiCreatureName.text = friend.nickName;
				uiLordLevel.text = string.Format(
					StringTableManager.GetString(UIText.LvPlusValue),
						friend.lordLevel);
				break;
			}
			
			case VisitMode.ChattingFriend:
			{
				// The chat partner's nickname and level are read from the open friend request
				// popup, if one is found.
				FriendRequestPopupGUI friendGUI = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
				if(friendGUI != null)
				{
					uiCreatureName.text = friendGUI.friendNick;
					uiLordLevel.text = string.Format(
						StringTableManager.GetString(UIText.LvPlusValue),
							friendGUI.friendLevel);
				}
				else
				{
					uiCreatureName.text = string.Empty;
					uiLordLevel.text = string.Empty;
				}
				break;
			}
			
			case VisitMode.InfinityRanking:
			{
				// The rank entry is looked up by the current infinity level type together with the
				// lord being visited.
				DungeonInfinityRankInfo rank = DungeonInfinityRankingManager.instance.GetUserRankInfo(
					DungeonInfinityManager.instance.currentInfinityLevelType,
					DungeonInfinityRankingManager.instance.currentVisitLordID);
				if(rank != null)
				{
					uiCreatureName.text = rank.nickName;
					uiLordLevel.text = string.Format(
						StringTableManager.GetString(UIText.LvPlusValue),
							rank.lordLevel);
				}
				else
				{
					uiCreatureName.text = string.Empty;
					uiLordLevel.text = string.Empty;
				}
				break;
			}
			
			case VisitMode.PVP:
			{
				long lordUserId = GUIManager.instance.visitingLordID;
				GameUserInfo friend = PVPUserRankManager.instance.GetUserRankInfo(lordUserId);
				uiCreatureName.text = friend.nickName;
				uiLordLevel.text = string.Format(
					StringTableManager.GetString(UIText.LvPlusValue),
						friend.lordLevel);
				break;
			}
			
			case VisitMode.PVPResult:
			{
				uiCreatureName.text = PVPManager.instance.oppPVPTeam.nickName;
				uiLordLevel.text = string.Format(
					StringTableManager.GetString(UIText.LvPlusValue),
						PVPManager.instance.oppPVPTeam.lordLevel);
				break;
			}
			
			case VisitMode.VisitGuildMember: {
				long lordUserId = GUIManager.instance.visitingLordID;
				GuildCustomMember friend = GuildSystemManager.instance.GetFindMemberInMenu(lordUserId);
				if(friend != null) {
					uiCreatureName.text = friend.guild_member_nick;
					uiLordLevel.text = string.Format(
						StringTableManager.GetString(UIText.LvPlusValue),
							friend.lord_level);
				}
				else
				{
					uiCreatureName.text = string.Empty;
					uiLordLevel.text = string.Empty;
				}
				
				break;
			}
		}
		
		// The illustration and silhouette come from LordUserManager's lord data in every visit
		// mode, not from the visited user.
		string lordIllustName = GameRule.GetCreatureIllustSpriteName(
				LordUserManager.instance.lordData.illustName);
		lordIllustName = GameRule.GetCreatureIllustSpriteName(lordIllustName);
		
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, lordIllustName);
		uiCreatureIlust.spriteName = lordIllustName;
		
		uiSilhouette.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, lordIllustName);
		uiSilhouette.spriteName = lordIllustName;
		
		// A face left by an earlier ShowFace call stays hidden until ShowFace runs again.
		uiFace.gameObject.SetActive(false);
		
		// 친구,타인 정보 보기면 경험치 게이지를 꺼준다.
		if(GUIManager.instance.visitMode == VisitMode.None)
		{
			uiLordEXPGauge.gameObject.SetActive(true);
			
			LordData lordData = LordUserManager.instance.lordData;
			
			LordLevelTable table = LordLevelTableManager.GetDataWithValue(0, lordData.lordLevel);
			// Without a level table row the gauge is drawn full.
			if(table == null)
				uiLordEXPGauge.value = 1.0f;
			else
			{
				// expPre is the total experience at which the current level began, so the fill is
				// progress within the level. Example: totalExp 1000, needExp 300 and exp 850 give
				// expPre 700 and a fill of 150 / 300 = 0.5.
				float expPre = table.totalExp - table.needExp;
				float currentValue1 = (lordData.exp - expPre) / table.needExp;
				uiLordEXPGauge.value = currentValue1;
			}
		}
		else
		{
			uiLordEXPGauge.gameObject.SetActive(false);
		}
		
		this.gameObject.SetActive(true);
	}
	
	public override void UpdateDisplay(InventoryDataBase item)
	{
		// A null item goes to the parameterless UpdateDisplay overload instead of the creature
		// path.
		if (item == null)
		{
			UpdateDisplay();
			return;
		}

		base.UpdateDisplay(item);
		
		// The cast result is stored in the fields before the helpers run, because
		// UpdateDisplayAtCreatureData and UpdateDisplayAtStat read the fields, not this argument.
		InventoryCreatureData invenCreatureData = item as InventoryCreatureData;
		this.invenCreatureData = invenCreatureData;
		
		CreatureData creatureData = invenCreatureData.data;
		this.creatureData = creatureData;
		
		uiCreatureOrLordOnOff.state = ButtonState.On;
		
		UpdateDisplayAtCreatureData();		// include UpdateDisplayAtStat(), uiCreatureIlust.atlas, uiCreatureIlust.spriteName
		
		UpdateDisplayAtLevel(invenCreatureData.level);
		UpdateDisplayAtGrade(invenCreatureData.grade);
		
		this.gameObject.SetActive(true);
	}
	
	private void UpdateDisplayAtCreatureData()
	{
		// include UpdateDisplayAtStat()
		UpdateDisplayAtStat();
		
		string illust = string.Empty;
		// An inventory-specific illustration name wins; otherwise the name is derived from the
		// creature's table icon.
		if (invenCreatureData != null && invenCreatureData.illustName != null)
		{
			illust = invenCreatureData.illustName;
		}
		else
		{
			illust = GameRule.GetCreatureIllustSpriteName(creatureData.creatureIcon);
		}
		
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illust);
		uiCreatureIlust.spriteName = illust;
		
		uiFace.gameObject.SetActive(false);
		
		// Each optional widget below is skipped when it is not assigned.
		if (uiSilhouette != null)
		{
			uiSilhouette.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illust);
			uiSilhouette.spriteName = illust;
		}
		
		if (uiJobyType != null)
		{
			uiJobyType.spriteName = SpriteManager.GetJobType(invenCreatureData.jobType);
		}
		
		if (uiCombatType != null)
		{
			uiCombatType.spriteName = SpriteManager.GetCombatType((CombatType)creatureData.combatType);
		}
		
		if (uiCreatureTitle != null)
		{
			uiCreatureTitle.text = creatureData.title;
		}
		
		if (uiCreatureName != null)
		{
			uiCreatureName.text = creatureData.name;
		}
	}
	
	public override void UpdateDisplayAtLevel(int level)
	{
		if (uiLevel == null)
		{
			return;
		}
		
		// An invalid level clears the label rather than printing a number.
		if (Global.IsInvalidValue(level))
		{
			uiLevel.text = string.Empty;
			return;
		}
		
		uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), 
				level);
	}
	
	// 지정 grade 만큼만 보여주고 나머지는 끈다.
	private void UpdateDisplayAtGrade(int grade)
	{
		if (uiGrades == null || uiGrades.Length == 0)
		{
			return;
		}
		
		// With six sprites and grade 3, indexes 0 to 2 are turned on and 3 to 5 off; a grade of 6
		// or more turns all of them on.
		for (int i = 0; i < grade; i++)
		{
			if (i >= uiGrades.Length)
				continue;
			
			uiGrades[i].gameObject.SetActive(true);
		}
		
		for (int i = grade; i < 6; i++)
		{
			if (i >= uiGrades.Length)
				continue;

			uiGrades[i].gameObject.SetActive(false);
		}
	}
	
	private void UpdateDisplayAtStat()
	{
		// Without creature data the attack label is cleared. Otherwise it shows the combat power
		// computed from the inventory entry, formatted by GameRule.
		if (invenCreatureData == null)
		{
			uiAttackPoint.text = string.Empty;
		}
		else
		{
			uiAttackPoint.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, 
					GameRule.GetCombatPower(invenCreatureData));
		}
	}
	
	public override void ClearIllust()
	{
		// After the base clear, the silhouette also drops its atlas, since it mirrors the
		// illustration.
		base.ClearIllust();
		
		if (uiSilhouette != null)
		{
			uiSilhouette.atlas = null;
		}
	}
	
	public void ShowFace(int index)
	{
		// Index 0 and invalid values both hide the face.
		if (Global.IsInvalidValue(index) || index == 0)
		{
			uiFace.gameObject.SetActive(false);
		}
		else
		{
			string faceName = string.Empty;
			Vector3 facePos = Vector3.zero;
			
			if(uiCreatureOrLordOnOff.state == ButtonState.Off)
			{
				// In lord mode the face lookup needs the lord's own key. A sprite name containing
				// Lord is replaced by the name GameRule derives from the lord's illustName with
				// argument 1.
				string lordIllustStr = uiCreatureIlust.spriteName;
				if(lordIllustStr.Contains("Lord"))
				{
					LordData lordData = LordUserManager.instance.lordData;
					lordIllustStr = GameRule.GetCreatureIllustSpriteName(lordData.illustName, 1);
				}
				
				FaceData lordFace = FaceDataManager.instance.GetFaceData(lordIllustStr);
				// Missing face data hides the overlay and returns before the atlas or position are
				// touched.
				if(lordFace == null)
				{
					uiFace.gameObject.SetActive(false);
					return;
				}
				
				faceName = FaceDataManager.instance.GetFaceName(lordFace, index);
				facePos = FaceDataManager.instance.GetFacePosition(lordFace, index);
			}
			else
			{
				FaceData face = FaceDataManager.instance.GetFaceData(uiCreatureIlust.spriteName);
				faceName = FaceDataManager.instance.GetFaceName(face, index);
				facePos = FaceDataManager.instance.GetFacePosition(face, index);
			}
			
			// The face reuses the illustration's atlas, is sized to its sprite, and is then moved
			// to the offset given by the face data.
			uiFace.atlas = uiCreatureIlust.atlas;
			uiFace.spriteName = faceName;
			uiFace.MakePixelPerfect();
			uiFace.transform.localPosition = facePos;
			
			uiFace.gameObject.SetActive(true);
		}
	}
}

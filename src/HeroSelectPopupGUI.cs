/*
 * Shows a popup where the player picks one of the current event schedule's hero rewards and sends
 * that pick to the server. OpenWindow runs in a fixed order: InitRewardCreatureIdx fills
 * rewardCreatureIdx with creature data ids and sets currentSelectRewardIdx, and then
 * UpdateSelectedHero and UpdateHeroPortraitIcon read both to draw the large illustration and the
 * portrait row. Clicking a portrait only changes the local selection. The select button sends it,
 * advances the guide if the guide is on this popup, and closes the window. A detail button closes
 * this popup and the related windows and opens the hero info screen for that slot. Click listeners
 * and the back-button action are added on enable and removed on disable.
 */
using UnityEngine;

public class HeroSelectPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitle;

	[SerializeField]
	private UIButton uiSelect;


	[SerializeField]
	private UILabel uiDescLabel1;

	[SerializeField]
	private UILabel uiDescLabel2;		


	[SerializeField]
	private UISprite uiCreatureIllust;	

	[SerializeField]
	private UILabel uiCreatureTitle;	

	[SerializeField]
	private UILabel uiCreatureName;	


	[SerializeField]
	private GameObject[] uiRewardPortraitParents;	

	[SerializeField]
	private UIButton[] uiRewardButtons;	

	[SerializeField]
	private GameObject[] uiRewardSelectedObjects;	


	[SerializeField]
	private UIButton[] uiRewardDetailButtons;	


	private PortraitIconAsPlayer[] rewardPortraitIcon = null;


	/// <summary>
	/// Slot index shared by rewardCreatureIdx and the parallel UI arrays. It is -1 only inside
	/// InitRewardCreatureIdx, which leaves it at 0 or higher.
	/// </summary>
	private int currentSelectRewardIdx = -1;

	/// <summary>
	/// Creature data ids for the reward slots. The length of 3 decides how many schedule rewards
	/// InitRewardCreatureIdx reads.
	/// </summary>
	private int[] rewardCreatureIdx = new int[3] ;	


	/// <summary>
	/// Fills the fixed texts once from the string table. Each label is null-checked, so a prefab
	/// that lacks one still opens.
	/// </summary>
	protected override void Awake()
	{
		if( uiTitle != null )
			uiTitle.text		= StringTableManager.GetStringAtValue( (int)UIText.Season2HeroCardDroptitle );

		if (uiSelect != null)
		uiSelect.titleText = StringTableManager.GetStringAtValue((int)UIText.Season2HeroCardSelectbtn);

		if( uiDescLabel1 != null )
			uiDescLabel1.text = StringTableManager.GetStringAtValue( (int)UIText.Season2HeroCardDroptxt );

		if( uiDescLabel2 != null )
			uiDescLabel2.text = StringTableManager.GetStringAtValue((int)UIText.Season2HeroCardDropInfotxt );
		

	}

	protected override void OnEnable()
	{
		// Handlers added here are removed in OnDisable, so a popup that is reopened does not run
		// each handler twice.
		if( uiSelect != null )	UIEventListener.Get( uiSelect.gameObject ).onClick += OnClickSelect;

		for( int i=0; i<uiRewardButtons.Length; ++i )
		{
			if( uiRewardButtons[i] != null )	UIEventListener.Get( uiRewardButtons[i].gameObject ).onClick += OnClickRewardIcon;
		}

		for( int i=0; i<uiRewardDetailButtons.Length; ++i )
		{
			if( uiRewardDetailButtons[i] != null )	UIEventListener.Get( uiRewardDetailButtons[i].gameObject ).onClick += OnClickRewardDetail;
		}

		if( InputController.instance != null )
			InputController.instance.PushPopup(OnClickBackButton);
	}

	protected override void OnDisable()
	{
		if ( uiSelect != null ) UIEventListener.Get( uiSelect.gameObject ).onClick -= OnClickSelect;

		for( int i=0; i<uiRewardButtons.Length; ++i )
		{
			if( uiRewardButtons[i] != null )	UIEventListener.Get( uiRewardButtons[i].gameObject ).onClick -= OnClickRewardIcon;
		}

		for( int i=0; i<uiRewardDetailButtons.Length; ++i )
		{
			if( uiRewardDetailButtons[i] != null )	UIEventListener.Get( uiRewardDetailButtons[i].gameObject ).onClick -= OnClickRewardDetail;
		}

		if( InputController.instance != null )
			InputController.instance.RemoveAtPopupAction(OnClickBackButton);
	}


	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}

	/// <summary>
	/// InitRewardCreatureIdx must run before the two updates because they index rewardCreatureIdx
	/// with currentSelectRewardIdx, and an index of -1 would throw.
	/// </summary>
	public override bool OpenWindow()
	{
		InitRewardCreatureIdx();
		UpdateSelectedHero();
		UpdateHeroPortraitIcon();
		return base.OpenWindow ();
	}

	private void UpdateSelectedHero()
	{
		// Looks up the selected slot's creature data, fetches the atlas that holds the built
		// illustration sprite name, and then assigns the atlas and sprite together.
		int creatureIdx = rewardCreatureIdx[currentSelectRewardIdx];
		CreatureData creatureData = CreatureDataManager.GetDataAtDataId(creatureIdx);

		string creatureTextureName		= GameRule.GetCreatureIllustSpriteName( creatureData.creatureIcon, 1 );
		UIAtlas creatureIconAtlas		= AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creatureTextureName );
		uiCreatureIllust.atlas		= creatureIconAtlas;
		uiCreatureIllust.spriteName	= creatureTextureName;
		uiCreatureTitle.text		= creatureData.title;
		uiCreatureName.text			= creatureData.name;
	}

	private void UpdateHeroPortraitIcon()
	{

		// Portraits are created only on the first open. Later opens reuse them and refresh only
		// their display.
		if( rewardPortraitIcon == null )
		{
			CreateHeroIcons();
		}

		// Each slot i also reads rewardCreatureIdx[i] and uiRewardSelectedObjects[i], so those
		// arrays need at least as many entries as there are portrait parents.
		for( int i=0; i<rewardPortraitIcon.Length; ++i )
		{
			CreatureData creatureData = CreatureDataManager.GetDataAtDataId( rewardCreatureIdx[i] );
			rewardPortraitIcon[i].UpdateDisplayAtNameGroup(creatureData);
			rewardPortraitIcon[i].UpdateDimensionStat(false);
			// The portrait's own collider is turned off, and selection is handled through
			// uiRewardButtons instead.
			rewardPortraitIcon[i].BoxColliderOnOFF(false);
			
			// The retention mark is shown when the inventory already holds a creature of the same
			// kind.
			if( InventoryCreatureManager.instance.GetItemAsSameCreature( rewardCreatureIdx[i] ) != null )
			{
				rewardPortraitIcon[i].UpdateRetention(true);
			}
			else
			{
				rewardPortraitIcon[i].UpdateRetention(false);
			}




			// Only the marker of the selected slot is active and all others are hidden.
			if( uiRewardSelectedObjects[i] != null )
			{

				if( i == currentSelectRewardIdx )
				{
					uiRewardSelectedObjects[i].SetActive(true);
				}
				else
				{
					uiRewardSelectedObjects[i].SetActive(false);
				}
			}
		}
	}

	private void InitRewardCreatureIdx()
	{
		// Starts with no pick; if the stored choice matches a slot's creature id, the loop below
		// sets the index to that slot.
		currentSelectRewardIdx = -1;

		for( int i=0; i<rewardCreatureIdx.Length; ++i )
		{
			// The schedule's reward id for slot i is converted from decimal to hex and used to
			// look up the reward row. That row's itemValue01 is converted from hex back to decimal
			// to give the creature data id.
			int rewardId = DataFunc.ConvertDecToHex( AchieveEventScheduleManager.GetRewardId( AchievementEventManager.instance.currentSchedule, i ) );
			int creatureIdx	=  DataFunc.ConverHexToDec( PostSlaveRewardManager.GetDataWithValue( 0, rewardId ).itemValue01 );

			rewardCreatureIdx[i] = creatureIdx;

			// If more than one slot matches the stored choice, the last one wins because each
			// match overwrites the index.
			if( AchievementEventManager.instance.GetCurrentSelectedRewardByType() == creatureIdx )
			{
				currentSelectRewardIdx = i;
			}
		}

		// With no matching stored choice the first reward is shown as selected.
		if( currentSelectRewardIdx == -1 )
		{
			currentSelectRewardIdx = 0;
		}
	}

	/// <summary>
	/// Creates one portrait per parent from the prefab held by the WidgetGUIPrefabs window. It does
	/// nothing when uiRewardPortraitParents is null.
	/// </summary>
	private void CreateHeroIcons()
	{
		if( rewardPortraitIcon == null )
		{
			if( uiRewardPortraitParents == null )
				return;

			rewardPortraitIcon		= new PortraitIconAsPlayer[uiRewardPortraitParents.Length];

			for( int i=0; i<uiRewardPortraitParents.Length; ++i )
			{
				WidgetGUIPrefabs widgetGUIPrefabs	= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

				PortraitIconAsPlayer prefab = widgetGUIPrefabs.playerIconPrefab;
				rewardPortraitIcon[i]	= GameObject.Instantiate(prefab) as PortraitIconAsPlayer;
				UtilFunc.SetTransform(rewardPortraitIcon[i].gameObject, uiRewardPortraitParents[i].transform, prefab.transform);
				// Resets the local position so the icon sits at its parent's origin.
				rewardPortraitIcon[i].transform.localPosition = Vector3.zero;
			}
		}
	}


	private void OnClickSelect(GameObject go)
	{

		// Converts the chosen slot's reward id from decimal to hex, as InitRewardCreatureIdx does,
		// and sends it with the current schedule's event id.
		int selectReward		= DataFunc.ConvertDecToHex( AchieveEventScheduleManager.GetRewardId( AchievementEventManager.instance.currentSchedule, currentSelectRewardIdx ) );

		NetworkManager.instance.SendAttendanceMissionSetChoice(AchievementEventManager.instance.currentScheduleEventId, selectReward);	
		

		
		// When the guide's current step is this popup, raising the index moves the guide to its
		// next step.
		if( GuideProcessManager.instance.isPlayingGuideProcess && GuideProcessManager.instance.guideProcessDatas[GuideProcessManager.instance.currentGuideProcessIndex].type == GuideProcessType.HeroSelectPopup )
		{
			GuideProcessManager.instance.currentGuideProcessIndex += 1;
		}


		AttendanceMissionPopupGUI popupGUI = GUIManager.instance.GetWindow(WindowType.AttendanceMissionPopupGUI) as AttendanceMissionPopupGUI;

		if( popupGUI == null || popupGUI.gameObject.activeSelf == false)
		{

		

			GUIManager.instance.OpenWindow(WindowType.MainLobby); // 출석 스케줄창이 켜져 있지 않으면 메인 로비 켜주기

		}

		
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		// The window closes right after sending and does not wait for a server reply.
		GUIManager.instance.CloseWindow(WindowType.HeroSelectPopupGUI);

		
	}

	/// <summary>
	/// Finds the slot by matching the sender against each reward button, and ignores any other
	/// sender. Only the illustration and the markers change. Nothing is sent until the select
	/// button is pressed.
	/// </summary>
	private void OnClickRewardIcon(GameObject go)
	{

		int findSelectIdx = -1;

		for( int i=0; i<uiRewardButtons.Length; ++i )
		{
			if( go == uiRewardButtons[i].gameObject )
			{
				findSelectIdx = i;
				break;
			}
		}

		if( findSelectIdx == -1 )
			return;
		

		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		



		currentSelectRewardIdx = findSelectIdx;
		UpdateSelectedHero();

		
		
		for( int i=0; i<uiRewardSelectedObjects.Length; ++i )
		{
			uiRewardSelectedObjects[i].SetActive( findSelectIdx == i );
		}
	}

	private void OnClickRewardDetail(GameObject go)
	{

		int findDetailSelectIdx = -1;

		for( int i=0; i<uiRewardButtons.Length; ++i )
		{
			if( go == uiRewardDetailButtons[i].gameObject )
			{
				findDetailSelectIdx = i;
				break;
			}
		}

		if( findDetailSelectIdx == -1 )
			return;

		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK);


		

		CreatureData creatureData1	= CreatureDataManager.GetDataAtDataId( rewardCreatureIdx[findDetailSelectIdx] );


		// Closes the lobby, this popup and the attendance popup before the hero info window is
		// created. That window is then given this popup's back-menu type.
		GUIManager.instance.CloseWindow( WindowType.MainLobby );
		GUIManager.instance.CloseWindow( WindowType.HeroSelectPopupGUI );
		GUIManager.instance.CloseWindow( WindowType.AttendanceMissionPopupGUI );


		EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.HeroInfo );

		HeroInfoMenuGUISeason2 menuGUI	= GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
		menuGUI.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToAttendanceMissionHeroSelect);
		menuGUI.OpenWindow();




		

		


		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature( rewardCreatureIdx[findDetailSelectIdx] );

		// Shows the owned inventory copy when the player has this creature, and otherwise shows
		// the plain creature data.
		if( invenCreatureData == null )
		{
			menuGUI.OnSelectItemAtCreatureData( creatureData1, null, HeroMenuType.None );
		}
		else
		{
			menuGUI.OnSelectItemAtInvenData( invenCreatureData, HeroMenuType.None );
		}



	}

	private void OnClickBackButton(GameObject go)
	{
		if( InputController.instance != null )
		{
			if( GuideProcessManager.instance.isPlayingGuideProcess ) // 가이드 처리 중인 경우 리턴
			{
				InputController.instance.PushPopup(OnClickBackButton);  // 가이드 처리 중 뒤로 가기 버튼 클릭 후 리턴된 경우, 다시 PopupAction에 Push
			}
			else
			{
				SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
				GUIManager.instance.CloseWindow( WindowType.HeroSelectPopupGUI );
			}
		}
	}
}

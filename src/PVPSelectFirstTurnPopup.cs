/*
 * Fills the pre-match popup with both players' info and plays the reveal of which side moves
 * first, for either an arcade dungeon or a PVP match. The caller runs InitArcadeData or InitData.
 * Each fills the labels, the first creature's picture and the grade, resets both flags and starts
 * CoSelectFirstTurn. That coroutine waits one second, then calls EndSelectFirstTurn.
 * EndSelectFirstTurn runs once per init, stops running coroutines and starts CoComplete.
 * CoComplete highlights the side named by the current manager's first-turn camp, plays effects and
 * tweens, and after 1.5 seconds sets isAllCompleted for outside code to read.
 */
using UnityEngine;
using System.Collections;

public class PVPSelectFirstTurnPopup : WindowGUI
{
	[SerializeField] private UILabel uiMyLordLevel;
	[SerializeField] private UILabel uiMyNickName;
	[SerializeField] private UILabel uiMyHonourPoint;
	[SerializeField] private UILabel uiMyPVPTeamCP;
	[SerializeField] private UISprite uiMyFirstCreatureIllust;
	[SerializeField] private SpriteOnOff uiMyFirstTurnOnOff;
	[SerializeField] private UILabel uiMyGradeTitle;
	[SerializeField] private UISprite uiMyGradeIcon;

	[SerializeField] private UILabel uiOppLordLevel;
	[SerializeField] private UILabel uiOppNickName;
	[SerializeField] private UILabel uiOppHonourPoint;
	[SerializeField] private UILabel uiOppPVPTeamCP;
	[SerializeField] private UISprite uiOppFirstCreatureIllust;
	[SerializeField] private SpriteOnOff uiOppFirstTurnOnOff;
	[SerializeField] private UILabel uiOppGradeTitle;
	[SerializeField] private UISprite uiOppGradeIcon;

	[SerializeField] private GameObject vsImageObject;

	[SerializeField] private UILabel uiCountDown;
	[SerializeField] private UIButton uiSkipButton;

	[SerializeField] private UISprite uiMyHonorIcon;
	[SerializeField] private UISprite uiOppHonorIcon;
	
	
	/// <summary>
	/// Guards EndSelectFirstTurn so the reveal starts once, and both init methods reset it to
	/// false.
	/// </summary>
	bool isSelectCompleted = false;

	/// <summary>
	/// Becomes true 1.5 seconds after CoComplete starts, and only this class can set it.
	/// </summary>
	public bool isAllCompleted
	{
		get;
		private set;
	}
	
	protected override void Awake()
	{
		LocalizeDisplayText();

		// Adds a render-queue component at runtime and gives the vs image's UIPanel queue value
		// 200.
		var renderQueue = vsImageObject.AddComponent<NGUISetRenderQueue>();
		renderQueue.SetRenderQueue(vsImageObject.gameObject.GetComponent<UIPanel>(), 200);

		// Plays once per instance, because Awake runs only once.
		SoundManager.PlaySFX(UISoundType.PVPEmblem, this.gameObject);
	}

	protected override void OnEnable()
	{
		// The countdown label is hidden again each time the popup is enabled.
		this.uiCountDown.gameObject.SetActive(false);
	}
	
	protected override void OnDisable()
	{
	}

	protected override void OnDestroy()
	{
	}

	void LocalizeDisplayText()
	{
		uiMyFirstTurnOnOff.SetLabel(StringTableManager.GetString(UIText.PVPSelectFirstTurn));
		uiOppFirstTurnOnOff.SetLabel(StringTableManager.GetString(UIText.PVPSelectFirstTurn));
	}

	public void InitArcadeData()
	{
		// 내 팀 데이터 셋팅
		InventoryCreatureData teamCreature;
		// Takes the first non-null creature among slots 0 to 7; if all eight are empty, the
		// picture keeps its previous sprite.
		for (int i = 0; i < 8; i++)
		{
			teamCreature = ArcadeDungeonManager.instance.myArcadeTeam.GetCreatureDataAt(i);
			if (teamCreature != null)
			{
				string illustName = teamCreature.illustName;

				uiMyFirstCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
				uiMyFirstCreatureIllust.spriteName = illustName;

				break;
			}
		}

		// 상대 팀 데이터 셋팅
		for (int i = 0; i < 8; i++)
		{
			teamCreature = ArcadeDungeonManager.instance.oppArcadeTeam.GetCreatureDataAt(i);
			if (teamCreature != null)
			{
				string illustName = teamCreature.illustName;

				uiOppFirstCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
				uiOppFirstCreatureIllust.spriteName = illustName;
				break;
			}
		}
		
		this.uiMyLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue),LordUserManager.instance.lordData.lordLevel);
		this.uiMyNickName.text = LordUserManager.instance.lordUser.nickName;

		// Without arena info the honour text is blank, and the grade lookup below yields null, so
		// the grade is hidden too.
		if (ArcadeDungeonManager.instance.MyArenaInfo != null)
			this.uiMyHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), ArcadeDungeonManager.instance.MyArenaInfo.score);
		else
			this.uiMyHonourPoint.text = string.Empty;

		// The outer "{0}" format returns the inner formatted string unchanged.
		this.uiMyPVPTeamCP.text = string.Format("{0}",
			string.Format(StringTableManager.GetString(UIText.StatInteger),
				ArcadeDungeonManager.instance.myArcadeTeam.GetTeamCP()).ToString()
			);
		this.uiMyFirstTurnOnOff.state = ButtonState.Off;
		
		this.uiOppLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), ArcadeDungeonManager.instance.oppArcadeTeam.lordLevel);
		this.uiOppNickName.text = ArcadeDungeonManager.instance.oppArcadeTeam.nickName;
		this.uiOppHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), ArcadeDungeonManager.instance.oppArenaInfo.score);
		this.uiOppPVPTeamCP.text = string.Format("{0}",
			string.Format(StringTableManager.GetString(UIText.StatInteger),
				ArcadeDungeonManager.instance.oppArcadeTeam.GetTeamCP()).ToString()
			);

		// In arcade mode the honour labels and icons start hidden; OnShowMyPVPTeamInfo and
		// OnShowOppPVPTeamInfo are what turn them back on.
		this.uiOppHonourPoint.gameObject.SetActive(false);
		this.uiMyHonourPoint.gameObject.SetActive(false);
		this.uiOppHonorIcon.gameObject.SetActive(false);
		this.uiMyHonorIcon.gameObject.SetActive(false);

		this.uiOppFirstTurnOnOff.state = ButtonState.Off;

		// Null arena info gives a null grade, which sends control to the branch that hides both
		// the title and the icon.
		ArenaLeagueData myRankGrade = ArcadeDungeonManager.instance.MyArenaInfo != null
			? ArenaLeagueDataManager.GetData(ArcadeDungeonManager.instance.MyArenaInfo.league)
			: null;

		if (myRankGrade != null)
		{
			this.uiMyGradeTitle.gameObject.SetActive(true);
			this.uiMyGradeIcon.gameObject.SetActive(true);

			this.uiMyGradeTitle.text = myRankGrade.legueTitle;

			this.uiMyGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(myRankGrade.leagueIcon);
			this.uiMyGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(myRankGrade.leagueIcon);
		}
		else
		{
			this.uiMyGradeTitle.gameObject.SetActive(false);
			this.uiMyGradeIcon.gameObject.SetActive(false);
		}

		ArenaLeagueData otherRankGrade = ArenaLeagueDataManager.GetData(ArcadeDungeonManager.instance.oppArenaInfo.league);

		if (otherRankGrade != null)
		{
			this.uiOppGradeTitle.gameObject.SetActive(true);
			this.uiOppGradeIcon.gameObject.SetActive(true);

			this.uiOppGradeTitle.text = otherRankGrade.legueTitle;

			this.uiOppGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(otherRankGrade.leagueIcon);
			this.uiOppGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(otherRankGrade.leagueIcon);
		}
		else
		{
			this.uiOppGradeTitle.gameObject.SetActive(false);
			this.uiOppGradeIcon.gameObject.SetActive(false);
		}

		// Reset before the sequence starts, so a reused popup runs the reveal again.
		this.isSelectCompleted = false;
		this.isAllCompleted = false;

		BeginSelectFirstTurn();
	}

	public void InitData()
	{
		// 내 팀 데이터 셋팅
		InventoryCreatureData teamCreature;
		// PVP teams are scanned over slots 0 to 3, and the first non-null creature supplies the
		// picture.
		for (int i = 0; i < 4; i++)
		{
			teamCreature = PVPManager.instance.myPVPTeam.GetCreatureDataAt(i);
			if (teamCreature != null)
			{
				string illustName = teamCreature.illustName;

				uiMyFirstCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
				uiMyFirstCreatureIllust.spriteName = illustName;
				
				break;
			}
		}

		// 상대 팀 데이터 셋팅
		for (int i = 0; i < 4; i++)
		{
			teamCreature = PVPManager.instance.oppPVPTeam.GetCreatureDataAt(i);
			if (teamCreature != null)
			{
				string illustName = teamCreature.illustName;

				uiOppFirstCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
				uiOppFirstCreatureIllust.spriteName = illustName;
				break;
			}
		}
		
		this.uiMyLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue),LordUserManager.instance.lordData.lordLevel);
		this.uiMyNickName.text = LordUserManager.instance.lordUser.nickName;
		// The honour value comes from myRankInfo here, and unlike arcade mode the honour widgets
		// are not hidden.
		this.uiMyHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), PVPManager.instance.myRankInfo.honourPoint);
		this.uiMyPVPTeamCP.text = string.Format("{0}", 
			string.Format(StringTableManager.GetString(UIText.StatInteger), 
				PVPManager.instance.myPVPTeam.GetTeamCP()).ToString()
			);
		this.uiMyFirstTurnOnOff.state = ButtonState.Off;
		
		this.uiOppLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), PVPManager.instance.oppPVPTeam.lordLevel);
		this.uiOppNickName.text = PVPManager.instance.oppPVPTeam.nickName;
		this.uiOppHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), PVPManager.instance.oppPVPTeam.honourPoint);
		this.uiOppPVPTeamCP.text = string.Format("{0}", 
			string.Format(StringTableManager.GetString(UIText.StatInteger), 
				PVPManager.instance.oppPVPTeam.GetTeamCP()).ToString()
			);
		this.uiOppFirstTurnOnOff.state = ButtonState.Off;

		// A grade with no table entry hides both the title and the icon.
		PvPGradeGuide myRankGrade = PvPGradeGuideManager.GetData(PVPManager.instance.myRankInfo.grade);
		if (myRankGrade != null)
		{
			this.uiMyGradeTitle.gameObject.SetActive(true);
			this.uiMyGradeIcon.gameObject.SetActive(true);

			this.uiMyGradeTitle.text = myRankGrade.gradeTitle;

			this.uiMyGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(myRankGrade.gradeIcon);
			this.uiMyGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(myRankGrade.gradeIcon);
		}
		else
		{
			this.uiMyGradeTitle.gameObject.SetActive(false);
			this.uiMyGradeIcon.gameObject.SetActive(false);
		}

		PvPGradeGuide otherRankGrade = PvPGradeGuideManager.GetData(PVPManager.instance.oppPVPTeam.grade);
		if (otherRankGrade != null)
		{
			this.uiOppGradeTitle.gameObject.SetActive(true);
			this.uiOppGradeIcon.gameObject.SetActive(true);

			this.uiOppGradeTitle.text = otherRankGrade.gradeTitle;

			this.uiOppGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(otherRankGrade.gradeIcon);
			this.uiOppGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(otherRankGrade.gradeIcon);
		}
		else
		{
			this.uiOppGradeTitle.gameObject.SetActive(false);
			this.uiOppGradeIcon.gameObject.SetActive(false);
		}

		this.isSelectCompleted = false;
		this.isAllCompleted = false;

		BeginSelectFirstTurn();
	}

	void BeginSelectFirstTurn()
	{
		// Started by name, so the StopAllCoroutines call in EndSelectFirstTurn can end it.
		base.StartCoroutine("CoSelectFirstTurn");
	}

	IEnumerator CoSelectFirstTurn()
	{
		// For this first second the skip button has no handler from this class.
		yield return new WaitForSeconds(1f);

		this.uiCountDown.gameObject.SetActive(false);

		// EndSelectFirstTurn, called next, removes this handler again in the same step.
		UIEventListener.Get(this.uiSkipButton.gameObject).onClick += OnSkipButtonPressed;

		EndSelectFirstTurn();
	}

	private GameCampType GetCurrentTargetCampType()
	{
		// The stage type comes from the current region id: arcade dungeons read
		// ArcadeDungeonManager's camp, and every other stage reads PVPManager's.
		if (GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId) == GameStageType.ArcadeDungeon)
		{
			return ArcadeDungeonManager.instance.firstTurnCamp;
		}
		else
		{
			return PVPManager.instance.firstTurnCamp;
		}
	}

	IEnumerator CoCountDown()
	{
		// The do-while shows 3, 2, 1 and 0, each with a sound and a one-second wait: the check
		// `i-- > 0` fails only after 0 is shown, leaving i at -1, for four seconds in total.
		int i = 3;
		do
		{
			this.uiCountDown.text = i.ToString();
			SoundManager.PlaySFX(UISoundType.PVPCounting, this.gameObject);
			yield return new WaitForSeconds(1f);
		} while (i-- > 0);
	}

	private void OnShowMyPVPTeamInfo()
	{
		this.uiMyNickName.gameObject.SetActive(true);
		this.uiMyHonourPoint.gameObject.SetActive(true);
		this.uiMyHonorIcon.gameObject.SetActive(true);
	}

	private void OnShowOppPVPTeamInfo()
	{
		this.uiOppNickName.gameObject.SetActive(true);
		this.uiOppHonourPoint.gameObject.SetActive(true);
		this.uiOppHonorIcon.gameObject.SetActive(true);
	}

	void EndSelectFirstTurn()
	{
		// Later calls, for example a skip press after the reveal has begun, do nothing.
		if (this.isSelectCompleted)
			return;

		this.isSelectCompleted = true;

		UIEventListener.Get(this.uiSkipButton.gameObject).onClick -= OnSkipButtonPressed;

		// This also stops CoSelectFirstTurn when it is the caller, so nothing in that coroutine
		// runs after this point.
		base.StopAllCoroutines();
		base.StartCoroutine("CoComplete");
	}

	IEnumerator CoComplete()
	{
		this.uiCountDown.text = "0";

		// Only GameCampType.Player highlights the left (own) side, and any other camp highlights
		// the opponent.
		if (this.GetCurrentTargetCampType() == GameCampType.Player)
		{
			this.uiMyFirstCreatureIllust.color = Color.white;
			// Color.gray is (0.5, 0.5, 0.5, 1), so times 0.8 gives (0.4, 0.4, 0.4, 0.8), which
			// also lowers the alpha.
			this.uiOppFirstCreatureIllust.color = Color.gray * 0.8f;
			this.uiMyFirstTurnOnOff.state = ButtonState.On;

			GUIManager.instance.composeDirectManager.PlayComposeDirect(
				ComposeTypes.PVPLeftFirstAttack,
				uiMyFirstTurnOnOff.gameObject,
				ResultType.Good,
				PotentialGrade.None,
				false
			);

			GUIManager.instance.composeDirectManager.PlayComposeDirect(
				ComposeTypes.PVPLeftFirstAttack2,
				uiMyFirstCreatureIllust.gameObject,
				ResultType.Good,
				PotentialGrade.None,
				false
			);

			// The x scale starts at 0 and bounces out to full size over 0.2 seconds, so the badge
			// pops open sideways.
			this.uiMyFirstTurnOnOff.gameObject.transform.localScale = new Vector3(0f, 1f);

			TweenScale scaleTween = TweenScale.Begin(uiMyFirstTurnOnOff.gameObject, 0.2f, Vector3.one);
			scaleTween.method = UITweener.Method.BounceOut;
		}
		else
		{
			this.uiMyFirstCreatureIllust.color = Color.gray * 0.8f;
			this.uiOppFirstCreatureIllust.color = Color.white;
			this.uiOppFirstTurnOnOff.state = ButtonState.On;

			
			GUIManager.instance.composeDirectManager.PlayComposeDirect(
				ComposeTypes.PVPRightFirstAttack,
				uiOppFirstTurnOnOff.gameObject,
				ResultType.Good,
				PotentialGrade.None,
				false
			);

			GUIManager.instance.composeDirectManager.PlayComposeDirect(
				ComposeTypes.PVPRightFirstAttack2,
				uiOppFirstCreatureIllust.gameObject,
				ResultType.Good,
				PotentialGrade.None,
				false
			);

			// This is the same pop-open as the left side, applied to the opponent's badge.
			this.uiOppFirstTurnOnOff.gameObject.transform.localScale = new Vector3(0f, 1f);

			TweenScale scaleTween = TweenScale.Begin(uiOppFirstTurnOnOff.gameObject, 0.2f, Vector3.one);
			scaleTween.method = UITweener.Method.BounceOut;
		}

		// Enables a TweenScale already placed on the vs image instead of creating one.
		this.vsImageObject.GetComponent<TweenScale> ().enabled = true;

		SoundManager.PlaySFX(UISoundType.PVPCompeleteSelect, this.gameObject);

		// Callers see isAllCompleted become true only after this 1.5-second hold.
		yield return new WaitForSeconds (1.5f);

		this.isAllCompleted = true;
	}

	private void OnSkipButtonPressed(GameObject go)
	{
		EndSelectFirstTurn();
	}

	/// <summary>
	/// A cubic ease-in. Progress is elapsed / duration, forced to 1 once elapsed passes duration.
	/// Example: start 0, distance 10, elapsed 0.5, duration 1 gives 10 × 0.125 + 0 = 1.25.
	/// </summary>
	private float EaseFunc(float start, float distance, float elapsedTime, float duration)
	{
		elapsedTime = elapsedTime > duration ? 1f : elapsedTime / duration;
		return distance * elapsedTime * elapsedTime * elapsedTime + start;
	}
}

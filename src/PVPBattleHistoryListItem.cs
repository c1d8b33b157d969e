/*
 * Shows one entry of the PVP battle history: time, opponent name and score, both teams' creature
 * portraits, win, revenge and offense markers, honour points gained, and whether the battle can
 * still be revenged. Awake creates four portrait icons per side under fixed parents and OnDestroy
 * destroys them. SetItemData fills the row from the history manager by battle type and index and
 * hides the row when no entry exists. The revenge button estimates a win chance from team attack,
 * HP, job matchups and member counts, names a band for it in a confirmation box, and on OK starts
 * a game against the stored opponent.
 */
using UnityEngine;
using System.Text;

public class PVPBattleHistoryListItem : MonoBehaviour 
{
	/// <summary>
	/// Parents for the four portrait slots per side; these and the icon arrays are indexed together
	/// from 0 to 3.
	/// </summary>
	[SerializeField] private GameObject[] 				myCreatureIconParents 	= new GameObject[4];
	[SerializeField] private GameObject[] 				oppCreatureIconParents 	= new GameObject[4];
	
	[SerializeField] private UILabel 					uiBattleTime;
	[SerializeField] private UILabel 					uiOppNickName;
	[SerializeField] private UILabel 					uiOppScore;
	
	[SerializeField] private SpriteOnOff 				uiOffenseDefenseOnOff;
	[SerializeField] private SpriteOnOff[] 				uiRevengeOnOffs;
	[SerializeField] private SpriteOnOff[] 				uiWinLoseOnOffs;
	
	[SerializeField] private UILabel[] 					uiAcquiredScores;
	[SerializeField] private SpriteOnOff[] 				uiOppCreatureIconOnOffs = new SpriteOnOff[4];
	
	[SerializeField] private SpriteOnOff 				uiRevengeableOnOff;
	[SerializeField] private UIButton 					uiRevengeButton;
	[SerializeField] private GameObject 				uiSeasonOffMark;
	
	[SerializeField] private UILabel					uiRevenged;
	[SerializeField] private UILabel					uiRevengeDefence;
	[SerializeField] private UILabel					uiRevengeFail;
	[SerializeField] private UILabel					uiRevengeSuccess;
	
	private PVPBattleHistoryInfo 						battleHistoryInfo;
	private PortraitIconAsPlayer[] 						myCreatureIcons = new PortraitIconAsPlayer[4];
	private PortraitIconAsPlayer[] 						oppCreatureIcons = new PortraitIconAsPlayer[4];
	
	#region Unity

	private void Awake()
	{
		LocalizeDisplayText();
		
		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		for (int i = 0; i < 4; ++i)
		{
			myCreatureIcons[i] = Instantiate(widgetPrefab.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(myCreatureIcons[i].gameObject, myCreatureIconParents[i].transform, widgetPrefab.playerIconPrefab.transform);
			myCreatureIcons[i].transform.localPosition = Vector3.zero;
			
			// Portrait colliders are switched off so the icons do not catch touches aimed at the
			// row or its button.
			if (myCreatureIcons[i].collider != null)
				myCreatureIcons[i].collider.enabled = false;
			
			oppCreatureIcons[i] = Instantiate(widgetPrefab.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(oppCreatureIcons[i].gameObject, oppCreatureIconParents[i].transform, widgetPrefab.playerIconPrefab.transform);
			oppCreatureIcons[i].transform.localPosition = Vector3.zero;
			
			if (oppCreatureIcons[i].collider != null)
				oppCreatureIcons[i].collider.enabled = false;
		}
	}

	private void OnEnable()
	{
		UIEventListener.Get(uiRevengeButton.gameObject).onClick += OnRevengeButtonPressed;
	}

	private void OnDisable()
	{
		if (uiRevengeButton != null)
		{
			UIEventListener.Get(uiRevengeButton.gameObject).onClick -= OnRevengeButtonPressed;
		}
	}
	
	/// <summary>
	/// The portraits are separately instantiated objects, so they are destroyed here explicitly;
	/// the null checks skip slots that are already gone.
	/// </summary>
	private void OnDestroy()
	{
		for(int i = 0; i < 4; ++i)
		{
			if( myCreatureIcons[i] != null )
			{
				UtilFunc.Destroy(myCreatureIcons[i].gameObject);
			}
			
			if( oppCreatureIcons[i] != null )
			{
				UtilFunc.Destroy(oppCreatureIcons[i].gameObject);
			}
		}
	}

	#endregion
	
	#region DisplayText
	
	private void LocalizeDisplayText()
	{
		uiRevengeButton.titleText = StringTableManager.GetString(UIText.PVPRevenge);
		uiRevenged.text = StringTableManager.GetString(UIText.PVPRevenged);
		uiRevengeDefence.text = StringTableManager.GetString(UIText.PVPRevengeDefence);
		uiRevengeFail.text = StringTableManager.GetString(UIText.PVPRevengeFail);
		uiRevengeSuccess.text = StringTableManager.GetString(UIText.PVPRevengeSuccess);
	}
	
	#endregion
	
	#region SetData

	public void SetItemData(PVPBattleType type, int index, bool isUpdateCreatureIcons = true)
	{
		// Stored for the revenge button and UpdateCreatureIcons; a null result is stored too, so
		// later revenge clicks do nothing, and the row is hidden.
		battleHistoryInfo = PVPBattleHistoryManager.instance.GetBattleHistoryInfoAt(type, index);

		if (battleHistoryInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		uiBattleTime.text = GameRule.instance.GetElapsedTimeString(battleHistoryInfo.battleTime);
		// Only slots up to the team's creature count are touched, so extra slots keep what they
		// showed before. With isUpdateCreatureIcons false the filled slots are hidden instead, and
		// UpdateCreatureIcons later refreshes them from the stored info.
		for (int i = 0; i < battleHistoryInfo.myCreatureDatas.Count; ++i)
		{
			if (i < myCreatureIcons.Length && myCreatureIcons[i] != null)
			{
				if (isUpdateCreatureIcons == true) {
					myCreatureIcons[i].UpdateDisplay(battleHistoryInfo.myCreatureDatas[i]);
				} else {
					myCreatureIcons[i].gameObject.SetActive(false);
				}
			}
		}
	
		uiOppNickName.text = battleHistoryInfo.oppNickName;
		uiOppScore.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), battleHistoryInfo.oppHonourPoint);
		for (int i = 0; i < battleHistoryInfo.oppCreatureDatas.Count; ++i)
		{
			if (i < oppCreatureIcons.Length && oppCreatureIcons[i] != null)
			{
				if (isUpdateCreatureIcons == true) {
					oppCreatureIcons[i].UpdateDisplay(battleHistoryInfo.oppCreatureDatas[i]);
				} else {
					oppCreatureIcons[i].gameObject.SetActive(false);
				}
			}
			
			if (i < uiOppCreatureIconOnOffs.Length && uiOppCreatureIconOnOffs[i] != null)
			{
				// Each present opponent creature starts with its indicator on; the revenge branch
				// below may switch one off.
				uiOppCreatureIconOnOffs[i].state = ButtonState.On;
			}
		}
		
		uiOffenseDefenseOnOff.state = battleHistoryInfo.isOffense ? ButtonState.On : ButtonState.Off;
		
		foreach (SpriteOnOff ss in uiRevengeOnOffs)
			ss.state = battleHistoryInfo.isRevenge ? ButtonState.On : ButtonState.Off;

		foreach (SpriteOnOff ss in uiWinLoseOnOffs)
			ss.state = battleHistoryInfo.isWin ? ButtonState.On : ButtonState.Off;
		
		// Non-negative values get a leading plus: 1234 gives "+1,234" and 0 gives "+0"; negative
		// values keep their own minus, e.g. -50 gives "-50".
		string changedScore = string.Format("{0}{1:#,###0}", (battleHistoryInfo.acquiredHonourPoint >= 0 ? "+" : string.Empty), battleHistoryInfo.acquiredHonourPoint);
		foreach (UILabel limeScore in uiAcquiredScores)
			limeScore.text = string.Format("{0} {1}", StringTableManager.GetString(UIText.HonourPoint), changedScore);

		// Revenge is only offered for battles in the player's current season; older battles get
		// the season-off text and mark.
		if (battleHistoryInfo.season == PVPManager.instance.myRankInfo.season)
		{
			uiRevengeableOnOff.state = PVPBattleHistoryManager.instance.IsRevengeableBattleHistoryInfo(battleHistoryInfo) ? ButtonState.On : ButtonState.Off;
			uiSeasonOffMark.gameObject.SetActive(false);
			
			// When revengeable, the opponent indicator at oppUserId modulo 4 is switched off, e.g.
			// id 10 gives slot 2.
			if (uiRevengeableOnOff.state == ButtonState.On)
				uiOppCreatureIconOnOffs[(int)(battleHistoryInfo.oppUserId % 4)].state = ButtonState.Off;
		}
		else
		{
			uiBattleTime.text += StringTableManager.GetString(UIText.PVPSeasonOff);
			uiRevengeableOnOff.state = ButtonState.Off;
			uiSeasonOffMark.gameObject.SetActive(true);
		}
	}
	
	public void UpdateCreatureIcons()
	{
		if (battleHistoryInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		for (int i = 0; i < battleHistoryInfo.myCreatureDatas.Count; ++i)
		{
			if (i < myCreatureIcons.Length && myCreatureIcons[i] != null)
			{
				myCreatureIcons[i].UpdateDisplay(battleHistoryInfo.myCreatureDatas[i]);
			}
		}
		
		for (int i = 0; i < battleHistoryInfo.oppCreatureDatas.Count; ++i)
		{
			if (i < oppCreatureIcons.Length && oppCreatureIcons[i] != null)
			{
				oppCreatureIcons[i].UpdateDisplay(battleHistoryInfo.oppCreatureDatas[i]);
			}
		}
	}
	
	public void UnsetItemData()
	{
		// Illustrations are cleared only when the GUI manager is not in its direct-off state;
		// either way the info is dropped, which makes the revenge button do nothing.
		if (GUIManager.instance.isActiveOffDirect == false)
		{
			for (int i = 0; i < 4; i++)
			{
				myCreatureIcons[i].ClearIllust();
				oppCreatureIcons[i].ClearIllust();
			}
		}
		battleHistoryInfo = null;
	}

	#endregion
	
	#region Message
	
	private void OnRevengeButtonPressed(GameObject go)
	{
		if (battleHistoryInfo == null) { return; }
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// The value is normally a share between 0 and 1 where 0.5 is even. Bands: above 0.6 up to
		// 1 is highest, above 0.55 is above normal, 0.45 to 0.55 is normal, 0.40 up to 0.45 is
		// below normal, and anything else, including under 0.40, is lowest.
		float battleAdvantage = GetBattleAdvantageWithCurrentPVPTeam();
		string advantageText = string.Empty;
		if (battleAdvantage > 0.6f && battleAdvantage <= 1f)
		{
			advantageText = StringTableManager.GetString(UIText.PVPHighestAdvantage);
		}
		else if (battleAdvantage > 0.55f && battleAdvantage <= 0.6f)
		{
			advantageText = StringTableManager.GetString(UIText.PVPAboveNormalAdvantage);
		}
		else if (battleAdvantage >= 0.45f && battleAdvantage <= 0.55f)
		{
			advantageText = StringTableManager.GetString(UIText.PVPNormalAdvantage);
		}
		else if (battleAdvantage >= 0.40f && battleAdvantage < 0.45f)
		{
			advantageText = StringTableManager.GetString(UIText.PVPBelowNormalAdvantage);
		}
		else
		{
			advantageText = StringTableManager.GetString(UIText.PVPLowestAdvantage);
		}
		
		MessageBoxData data = new MessageBoxData();
		data.messageText = string.Format(StringTableManager.GetString(MessageBoxType.PVPConfirmRevenge), advantageText);
		data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		data.OnResultHandler += OnConfirmRevengeMessageResult;
		// The player's choice arrives later through OnConfirmRevengeMessageResult.
		MessageBoxManager.instance.RequestOpen(ref data);
	}
	
	private void OnConfirmRevengeMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		
		// Only OK starts the game, and the opponent id is read from the info stored at that
		// moment.
		PVPManager.instance.StartGame(battleHistoryInfo.oppUserId, true);
	}
	
	#endregion
	
	#region Advantage Gauge Calculation
	
	private float GetBattleAdvantageWithCurrentPVPTeam()
	{
		// 모든 직위를 고려했을때 나의 전투 유리함 (내 직위가 유리하다면 양수의 값, 불리하다면 음수의 값이 반환)
		int jobAdvantage = GetJobAdvantageWithCurrentPVPTeam();
		float jobAdvantageAbs = Mathf.Abs(jobAdvantage);

		// 직위 유리함을 고려했을때 나의 공격력 스탯
		float myAbsoluteGoodWillAtkRate = (jobAdvantage == 0 ? 1f : (jobAdvantage > 0 ? 1.3f : 0.75f));
		float oppAbsoluteGoodWillAtkRate = (jobAdvantage == 0 ? 1f : (jobAdvantage < 0 ? 1.3f : 0.75f));
		
		float myPower = PVPManager.instance.myPVPTeam.GetSimplicityTeamAP();
		// A quarter of attack per advantage point is rescaled by the rate, so the result is P·(1 +
		// 0.25·|j|·(rate − 1)). With P = 1000 and j = 1, the favoured side gets 1075 and the other
		// side 937.5.
		myPower = myPower - (myPower * (0.25f * jobAdvantageAbs)) + ((myPower * (0.25f * jobAdvantageAbs)) * myAbsoluteGoodWillAtkRate);
		
		// 직위 유리함을 고려했을때 적 공격력 스탯
		float oppPower = battleHistoryInfo.GetOppnentSimplicityTeamAP();
		oppPower = oppPower - (oppPower * (0.25f * jobAdvantageAbs)) + ((oppPower * (0.25f * jobAdvantageAbs)) * oppAbsoluteGoodWillAtkRate);
		
		// 다른 사람 경험치 막 높이는 넘들은 팀 HP 를 고려하지 않을수 있다.ㅜ_ㅜ;
		float myHP = PVPManager.instance.myPVPTeam.GetSimplicityTeamHP();
		float oppHP = battleHistoryInfo.GetOppnentSimplicityTeamHP();
		
		// Each side's share of the combined total, so equal power and equal HP each give 0.5.
		// Continuing j = 1 with equal HP: 1075 / 2012.5 ≈ 0.534, and averaged with 0.5 that gives
		// about 0.517, the normal band.
		float allowancePower = myPower / (myPower + oppPower);
		float allowanceHP = myHP / (myHP + oppHP);
		
		return (allowancePower + allowanceHP) * .5f;
	}

	private int GetJobAdvantageWithCurrentPVPTeam()
	{
		int advantage = 0;
		
		// Job types 1 to 3 are checked; for each type the team fields, the opponent's advantage
		// against that type is subtracted.
		for (int i = 1; i < 4; i++)
		{
			if (PVPManager.instance.myPVPTeam.HasMemberOfJobType((JobType)i))
			{
				advantage -= battleHistoryInfo.GetOppnentJobAdvantageForJobType((JobType)i);
			}
		}

		// 유닛 수
		advantage += (PVPManager.instance.myPVPTeam.GetMemberCount() - battleHistoryInfo.oppCreatureDatas.Count);
		
		// The member-count difference just added counts one point per creature, e.g. four members
		// against three adds 1.
		return advantage;
	}
	
	#endregion
}

using UnityEngine;

/// <summary>
/// The player's own panel of the PVP screen: rank, grade, honour points, wins and the combat power
/// of the PVP team, with the buttons to compose the attack and defense teams and to take the
/// season reward.
/// </summary>
public class PVPMyInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiRankLabel;
	[SerializeField]
	private UILabel uiGradeLabel;
	[SerializeField]
	private UILabel uiHonourPointLabel;
	[SerializeField]
	private UILabel uiWinCountLabel;
	[SerializeField]
	private UILabel uiTeamPowerLabel;
	[SerializeField]
	private UIButton uiComposeTeamButton;
	[SerializeField]
	private UIButton uiComposeDefenseTeamButton;
	[SerializeField]
	private UIButton uiGetRewardButton;

	/// <summary>
	/// The buttons stay hooked while the panel lives: the PVP window tears its pages down on each
	/// close (a composition closes it) and sets them up only once.
	/// </summary>
	protected override void Awake()
	{
		UIEventListener.Get(uiComposeTeamButton.gameObject).onClick += OnComposeTeamButton;
		UIEventListener.Get(uiComposeDefenseTeamButton.gameObject).onClick += OnComposeDefenseTeamButton;
		UIEventListener.Get(uiGetRewardButton.gameObject).onClick += OnGetRewardButton;
	}

	public void InitUI()
	{
		uiRankLabel.text = "-";
		uiGradeLabel.text = string.Empty;
		uiHonourPointLabel.text = string.Empty;
		uiWinCountLabel.text = string.Empty;
		uiTeamPowerLabel.text = string.Empty;
		SetEnableGetRewardButton(false);
	}

	/// <summary>
	/// Torn down with the PVP window: the panel is left blank until the next rank info.
	/// </summary>
	public void DisposeUI()
	{
		InitUI();
	}

	/// <summary>
	/// Shows the player's rank info; without a registered team the rank shows as "-".
	/// </summary>
	public void UpdateMyRankInfo(bool isTeamRegistered)
	{
		PVPRankInfo rankInfo = PVPManager.instance.myRankInfo;
		if (rankInfo == null)
			return;

		uiRankLabel.text = isTeamRegistered ? rankInfo.rank.ToString() : "-";
		PvPGradeGuide grade = PvPGradeGuideManager.GetData(rankInfo.grade);
		uiGradeLabel.text = grade == null ? string.Empty : grade.gradeTitle;
		uiHonourPointLabel.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), rankInfo.honourPoint);
		uiWinCountLabel.text = rankInfo.winBattleCount.ToString();
	}

	public void UpdateMyPVPTeamInfo()
	{
		uiTeamPowerLabel.text = PVPManager.instance.myPVPTeam.GetTeamCombatPower().ToString();
	}

	/// <summary>
	/// The reward button shows while a reward can be asked for.
	/// </summary>
	public void SetEnableGetRewardButton(bool isEnable)
	{
		uiGetRewardButton.gameObject.SetActive(isEnable && PVPManager.instance.isCanReqMyPVPReward);
	}

	public void SetEnablePVPTeamComposition(bool isEnable)
	{
		uiComposeTeamButton.enabled = isEnable;
		uiComposeDefenseTeamButton.enabled = isEnable;
	}

	public void OpenComposePVPTeamGUI()
	{
		OpenComposeTeam(InventoryKind.PVPTeam, PVPManager.instance.myPVPTeam);
	}

	public void OpenComposePVPDefenseTeamGUI()
	{
		OpenComposeTeam(InventoryKind.PVPDefenseTeam, PVPManager.instance.myPVPDefenseTeam);
	}

	/// <summary>
	/// The PVP screen gives way to the team composition, which leads back to it.
	/// </summary>
	private static void OpenComposeTeam(InventoryKind kind, TeamManager team)
	{
		GUIManager.instance.CloseWindow(WindowType.PVP);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		window.Init(kind, team.maxSelectMemeberCount);
		window.SetBackMenu(AttackTeamTransferMenuType.PVPTeamToPVPMenu);
		window.OpenInventory();
	}

	private void OnComposeTeamButton(GameObject go)
	{
		if (!uiComposeTeamButton.enabled)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenComposePVPTeamGUI();
	}

	private void OnComposeDefenseTeamButton(GameObject go)
	{
		if (!uiComposeDefenseTeamButton.enabled)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenComposePVPDefenseTeamGUI();
	}

	private void OnGetRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReqMyPVPReward();
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The dimension break's stage detail: the stage matched for the lord (its number and the matched
/// lord), a team button that opens the dimension team's composition, Enter, which starts the stage
/// against the matched lord (SendReqDimensionGameStart), the stage's rematching (another lord for the
/// same stage: SendReqDimensionStageRematching, shown when its answer comes, its refusal told), the
/// run's restart (SendReqDimensionBreakRestart, a restart potion spent; the run's first stage is then
/// matched and shown), and back to the list it was opened over. It shows the restart potions, asked
/// of the server (SendUpdateDimensionStaminaInfo) when a potion's recovery clock runs out. When the start's answer comes
/// (OnDimensionBreakStartGameCompletedEvent) the stage loads.
/// </summary>
public class DimensionDungeonDetailInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiStageLabel;
	[SerializeField]
	private UILabel uiOppNickNameLabel;
	[SerializeField]
	private UILabel uiOppLevelLabel;
	[SerializeField]
	private UILabel uiPotionLabel;
	[SerializeField]
	private UIButton uiTeamButton;
	[SerializeField]
	private UIButton uiEnterButton;
	[SerializeField]
	private UIButton uiRematchButton;
	[SerializeField]
	private UIButton uiRestartButton;
	[SerializeField]
	private UIButton uiBackButton;

	/// <summary>
	/// The restart was asked; its success matches the run's first stage.
	/// </summary>
	private bool isRestarting;

	protected override void Awake()
	{
		UIEventListener.Get(uiTeamButton.gameObject).onClick += OnTeamButtonPressed;
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;
		UIEventListener.Get(uiRematchButton.gameObject).onClick += OnRematchButtonPressed;
		UIEventListener.Get(uiRestartButton.gameObject).onClick += OnRestartButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnDimensionBreakStartGameCompletedEvent += OnStartGameCompleted;
		EventGenerator.instance.OnDimensionBreakNetworkEvent += OnDimensionBreakNetwork;
		ShowStage();
		StartCoroutine(CoUpdateStamina());
	}

	/// <summary>Polls once a second until a potion is due, then asks the potions; the answer polls again.</summary>
	private IEnumerator CoUpdateStamina()
	{
		while (!DimensionBreakManager.instance.myDimensionStaminaInfo.IsRequireSyncWithServer())
		{
			yield return new WaitForSeconds(1f);
		}
		NetworkManager.instance.SendUpdateDimensionStaminaInfo();
	}

	private void ShowStage()
	{
		DimensionStageInfo.Data stage = DimensionBreakManager.instance.dimensionStageInfo.internalData;
		uiStageLabel.text = stage.stage.ToString();
		uiOppNickNameLabel.text = stage.nickName;
		uiOppLevelLabel.text = string.Format("Lv.{0}", stage.lordLevel);
		uiPotionLabel.text = DimensionBreakManager.instance.myDimensionStaminaInfo.curValue.ToString();
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnDimensionBreakStartGameCompletedEvent -= OnStartGameCompleted;
			EventGenerator.instance.OnDimensionBreakNetworkEvent -= OnDimensionBreakNetwork;
		}
	}

	private void OnTeamButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		window.Init(InventoryKind.Dimension, DimensionBreakManager.instance.myDimensionTeam.maxSelectMemeberCount);
		window.SetBackMenu(AttackTeamTransferMenuType.DimensionTeamToDungeonDetail);
		window.OpenInventory();
	}

	private void OnEnterButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		DimensionStageInfo.Data stage = DimensionBreakManager.instance.dimensionStageInfo.internalData;
		NetworkManager.instance.SendReqDimensionGameStart(stage.matchedLordId, stage.stage, stage.dungeonId);
	}

	private void OnRematchButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		DimensionStageInfo.Data stage = DimensionBreakManager.instance.dimensionStageInfo.internalData;
		NetworkManager.instance.SendReqDimensionStageRematching(stage.stage, stage.dungeonId, DimensionBreakManager.instance.myDimensionTeam.GetTeamCP());
	}

	private void OnRestartButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		isRestarting = NetworkManager.instance.SendReqDimensionBreakRestart();
	}

	private void OnDimensionBreakNetwork(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		switch (eventType)
		{
		case DimensionBreakNetworkEventType.RematchingCurrentStageSucceeded:
			ShowStage();
			break;
		case DimensionBreakNetworkEventType.RematchingCurrentStageFailed:
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_REMATCHING", errorCode);
			break;
		case DimensionBreakNetworkEventType.StartDimensionBreakSucceeded:
			if (isRestarting)
			{
				isRestarting = false;
				DimensionStageInfo.Data stage = DimensionBreakManager.instance.dimensionStageInfo.internalData;
				NetworkManager.instance.SendReqDimensionStageMatching(1, stage.dungeonId, DimensionBreakManager.instance.myDimensionTeam.GetTeamCP(), false);
			}
			else
			{
				ShowStage();
			}
			break;
		case DimensionBreakNetworkEventType.UpdateDimensionStaminaSucceeded:
			ShowStage();
			StartCoroutine(CoUpdateStamina());
			break;
		case DimensionBreakNetworkEventType.UpdateDimensionStaminaFailed:
			AlarmManager.instance.AlarmServerMessage("UPDATE_RESET_COUNT", errorCode);
			break;
		case DimensionBreakNetworkEventType.StartDimensionBreakFailed:
			AlarmManager.instance.AlarmServerMessage(isRestarting ? "REQ_RESET_PENETRATION" : "REQ_STAGE_MATCHING", errorCode);
			isRestarting = false;
			break;
		}
	}

	private void OnStartGameCompleted()
	{
		CloseWindow();
		DimensionBreakManager.instance.OnStartGameCompleted();
	}

	private void OnBackButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}

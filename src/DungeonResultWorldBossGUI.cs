using UnityEngine;

/// <summary>
/// The result of a world boss raid: win or lose (a raid cut off and settled later shows its note),
/// then the rewards the result handed to the reward direction play; the exit button shows once
/// they are done.
/// </summary>
public class DungeonResultWorldBossGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiResultLabel;
	[SerializeField]
	private GameObject uiCancellationMessage;
	[SerializeField]
	private GameObject uiExitButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton).onClick += OnExitButton;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (GUIManager.instance != null && GUIManager.instance.rewardManager != null)
			GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteReward;
	}

	public void Init(bool isWin, bool isCancellation)
	{
		uiResultLabel.text = StringTableManager.GetString(isWin ? UIText.MainMissionWin : UIText.MainMissionLose);
		uiCancellationMessage.SetActive(isCancellation);
		uiExitButton.SetActive(false);
	}

	/// <summary>
	/// Plays the rewards queued while the result was applied.
	/// </summary>
	public void ReadyReward()
	{
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteReward;
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnCompleteReward;
		GUIManager.instance.rewardManager.PlayDirection();
	}

	private void OnCompleteReward()
	{
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteReward;
		uiExitButton.SetActive(true);
	}

	private void OnExitButton(GameObject go)
	{
		CloseWindow();
	}
}

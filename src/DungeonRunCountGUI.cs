using UnityEngine;

/// <summary>
/// Base of the windows that pick how many runs of the current dungeon (DungeonManager.curDungeon)
/// to play at once: the count, from one up to what the lord's stamina pays for, stepped by the
/// minus and plus buttons, and the stamina the runs cost. Each open starts from one run.
/// </summary>
public class DungeonRunCountGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UILabel uiStaminaLabel;
	[SerializeField]
	private UIButton uiMinusButton;
	[SerializeField]
	private UIButton uiPlusButton;

	protected int runCount = 1;

	protected override void Awake()
	{
		UIEventListener.Get(uiMinusButton.gameObject).onClick += OnMinusButtonPressed;
		UIEventListener.Get(uiPlusButton.gameObject).onClick += OnPlusButtonPressed;
	}

	public override bool OpenWindow()
	{
		runCount = 1;
		UpdateCount();
		return base.OpenWindow();
	}

	private void UpdateCount()
	{
		uiCountLabel.text = runCount.ToString();
		uiStaminaLabel.text = (GameRule.GetDungeonCost(DungeonManager.instance.curDungeon) * runCount).ToString();
	}

	private void OnMinusButtonPressed(GameObject go)
	{
		runCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, runCount, -1);
		UpdateCount();
	}

	private void OnPlusButtonPressed(GameObject go)
	{
		runCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, runCount, 1);
		UpdateCount();
	}
}

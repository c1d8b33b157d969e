using System.Collections.Generic;

/// <summary>
/// Repeat play: the same dungeon played again and again on its own. Holds whether it runs, the
/// repeats left, and what the runs so far have cleared, cost and earned. Each run starts as the
/// result window's restart does, its helper picked on its own and its battle on auto; the repeat
/// window counts down to the next run once a run's result is shown, and the reward window shows
/// the totals when the repeat stops.
/// </summary>
public class RepeatPlayManager
{
	private static readonly RepeatPlayManager _instance = new RepeatPlayManager();
	public static RepeatPlayManager instance
	{
		get { return _instance; }
	}

	private bool _isRepeating;
	public bool isRepeating
	{
		get { return _isRepeating; }
	}

	/// <summary>Repeats left to play.</summary>
	public int repeatCount;
	public int clearCount;
	public int accmulateCostStamina;
	public int coocooBoxCount;

	/// <summary>The amounts the runs earned, by kind.</summary>
	private readonly Dictionary<RewardType, int> _rewardCounts = new Dictionary<RewardType, int>();

	/// <summary>A run's result is shown and the repeat window counts down to the next run.</summary>
	private bool isWaitingNextStep;

	private RepeatPlayManager()
	{
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

	public void AddReward(DungeonServerReward serverReward)
	{
		foreach (ScoreGradeReward reward in serverReward.rewardList)
		{
			int count;
			_rewardCounts.TryGetValue(reward.rewardType, out count);
			_rewardCounts[reward.rewardType] = count + reward.rewardCount;
		}
		if (serverReward.coocooBoxReward != null)
		{
			coocooBoxCount++;
		}
	}

	public int GetRewardCount(RewardType rewardType)
	{
		int count;
		_rewardCounts.TryGetValue(rewardType, out count);
		return count;
	}

	/// <summary>
	/// Plays the current dungeon count times, starting now.
	/// </summary>
	public void StartRepeat(int count)
	{
		_isRepeating = true;
		repeatCount = count;
		clearCount = 0;
		accmulateCostStamina = 0;
		coocooBoxCount = 0;
		_rewardCounts.Clear();
		isWaitingNextStep = false;
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.StartRepeat);
		StartRun();
	}

	/// <summary>
	/// A run starts as the detail's Enter starts it, with its checks: a mode's dungeon with its mode's own
	/// start, any other with the normal start. A run refused (short of stamina, the normal start not
	/// sent) stops the repeat; a mode's start refused stops it where it is refused.
	/// </summary>
	private void StartRun()
	{
		if (!DungeonDetailInfoGUI.StartDungeon(DungeonManager.instance.curDungeon))
		{
			StopRepeat(RepeatPlayStopReason.SystemError);
		}
	}

	/// <summary>
	/// The lord whose creature a run hires (the first listed, when the option picks one), -1 for none.
	/// </summary>
	public long GetAutoSelectMercenary()
	{
		if (GameConfig.instance.autoSelectMercenary)
		{
			foreach (FriendType friendType in new FriendType[] { FriendType.Game, FriendType.DungeonRecommendMercenary })
			{
				foreach (FriendInfo friend in FriendManager.instance.GetFriendList(friendType))
				{
					if (friend.firstCreatureData != null)
						return friend.userId;
				}
			}
		}
		return -1;
	}

	/// <summary>A run's battle starts: the repeat window is up and the battle plays on auto.</summary>
	public void OnStartGame()
	{
		if (!_isRepeating)
		{
			return;
		}
		GUIManager.instance.OpenWindow(WindowType.RepeatPlayGUI);
		GameConfig.instance.SetAutoPlay(true);
	}

	/// <summary>
	/// A run's result is shown: one repeat less; the last one ends the repeat, else the repeat
	/// window counts down to the next run.
	/// </summary>
	public void OnShowResult()
	{
		if (!_isRepeating)
		{
			return;
		}
		repeatCount--;
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.ChangeRepeatCount);
		if (repeatCount <= 0)
		{
			StopRepeat(RepeatPlayStopReason.CompleteRepeat);
			return;
		}
		isWaitingNextStep = true;
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.EnableControlButton);
		RepeatPlayGUI repeatPlayGUI = GUIManager.instance.GetWindow(WindowType.RepeatPlayGUI) as RepeatPlayGUI;
		repeatPlayGUI.BeginTimerToNextStep();
	}

	/// <summary>Goes on to the next step of the repeat (after a popup the step waited for).</summary>
	public void ExcuteNextStep()
	{
		if (_isRepeating)
		{
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.NextStep);
		}
	}

	/// <summary>The countdown is over: the next run starts as the result window's restart does.</summary>
	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if (repeatPlayEvent != RepeatPlayEvent.NextStep || !_isRepeating || !isWaitingNextStep)
		{
			return;
		}
		isWaitingNextStep = false;
		StartRun();
	}

	/// <summary>The repeat stops: the repeat window goes and the reward window shows the totals.</summary>
	public void StopRepeat(RepeatPlayStopReason reason)
	{
		if (!_isRepeating)
		{
			return;
		}
		_isRepeating = false;
		repeatCount = 0;
		isWaitingNextStep = false;
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.StopRepeat);
		GUIManager.instance.CloseWindow(WindowType.RepeatPlayGUI);
		GUIManager.instance.OpenWindow(WindowType.RepeatPlayRewardGUI);
	}
}

using System.Collections.Generic;

/// <summary>
/// Repeat play: the same dungeon played again and again on its own. Holds whether it runs, the
/// repeats left, and what the runs so far have cleared, cost and earned.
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

	private readonly List<DungeonServerReward> _rewards = new List<DungeonServerReward>();

	private RepeatPlayManager()
	{
	}

	public void AddReward(DungeonServerReward serverReward)
	{
		_rewards.Add(serverReward);
	}

	/// <summary>Goes on to the next step of the repeat (after a popup the step waited for).</summary>
	public void ExcuteNextStep()
	{
		if (_isRepeating)
		{
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.NextStep);
		}
	}

	public void StopRepeat(RepeatPlayStopReason reason)
	{
		if (!_isRepeating)
		{
			return;
		}
		_isRepeating = false;
		repeatCount = 0;
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.StopRepeat);
	}
}

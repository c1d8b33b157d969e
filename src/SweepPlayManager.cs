/// <summary>
/// Sweeping: clearing a dungeon already cleared without playing it again. Holds whether a sweep
/// is running, so the result handler gives its rewards the sweep's way, and how many runs it sweeps.
/// </summary>
public class SweepPlayManager
{
	private static readonly SweepPlayManager _instance = new SweepPlayManager();
	public static SweepPlayManager instance
	{
		get { return _instance; }
	}

	private bool _isSweeping;
	public bool isSweeping
	{
		get { return _isSweeping; }
	}

	/// <summary>The runs the sweep running (or the last one) clears.</summary>
	public int sweepCount { get; private set; }

	private SweepPlayManager()
	{
	}

	/// <summary>A dungeon can be swept once the player has cleared it.</summary>
	public bool IsDungeonSweep(int dungeonId)
	{
		return DungeonManager.instance.isClearDungeon(dungeonId, false);
	}

	/// <summary>
	/// The most runs of the dungeon at once: the fewer of those the lord's stamina (a nightmare dungeon's:
	/// the nightmare stamina) pays for and the entries its region and it have left today (the entry
	/// checks' counts, GameRule.CanPlayDungeon; none once paid extra joins pass them); a dungeon that
	/// costs none, the entries alone, int.MaxValue when neither has a daily limit (no bound), but none
	/// for a cleared infinity floor (not swept or repeated).
	/// </summary>
	public int GetMaxSweepCount(DungeonData dungeon)
	{
		int cost = GameRule.GetDungeonCost(dungeon);
		LordUser lordUser = LordUserManager.instance.lordUser;
		int stamina = GameRule.instance.IsNightmareDungeon(dungeon.regionId) ? lordUser.nightmareStamina : lordUser.stamina;
		int runs = int.MaxValue;
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(dungeon.regionId);
		if (regionClear != null && regionClear.IsLimitedClearCountRegion())
			runs = System.Math.Max(0, regionClear.maxClearCount - regionClear.clearCount);
		DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeon.dgId);
		if (dungeonClear != null && dungeonClear.IsLimitedClearCountDungeon())
			runs = System.Math.Min(runs, System.Math.Max(0, dungeonClear.maxClearCount - dungeonClear.clearCount));
		if (cost > 0)
			return System.Math.Min(runs, stamina / cost);
		return runs == int.MaxValue && GameRule.instance.IsInfinityDungeon(dungeon.regionId) ? 0 : runs;
	}

	/// <summary>
	/// A count of runs stepped by step, kept when the stamina or the day's entries do not allow the new
	/// one (or it is below one); the touch sounds which.
	/// </summary>
	public int StepRunCount(DungeonData dungeon, int count, int step)
	{
		if (count + step < 1 || count + step > GetMaxSweepCount(dungeon))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return count;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		return count + step;
	}

	/// <summary>
	/// Sweeps the dungeon count times with the team in play; false (nothing sent) when the stamina or
	/// the day's entries do not allow the runs.
	/// </summary>
	public bool StartSweep(DungeonData dungeon, int count)
	{
		if (count <= 0 || count > GetMaxSweepCount(dungeon))
		{
			return false;
		}
		AttackTeamManager team = AttackTeamManager.instance;
		if (!NetworkManager.instance.SendSweep(dungeon, team.playedTeamIndex, team.GetCurrentTeamInstanceIdList().ToArray(), count))
		{
			return false;
		}
		_isSweeping = true;
		sweepCount = count;
		return true;
	}

	/// <summary>The server refused the sweep: none is running.</summary>
	public void CancelSweep()
	{
		_isSweeping = false;
	}

	/// <summary>The sweep's result has been applied: the sweep is over and its rewards are shown.</summary>
	public void OnSweepComplete(DungeonServerReward serverReward)
	{
		_isSweeping = false;
		GUIManager.instance.OpenWindow(WindowType.SweepPlayRewardGUI);
	}
}

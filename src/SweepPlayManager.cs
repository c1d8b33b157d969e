/// <summary>
/// Sweeping: clearing a dungeon already cleared without playing it again. Holds whether a sweep
/// is running, so the result handler gives its rewards the sweep's way.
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

	private SweepPlayManager()
	{
	}

	/// <summary>A dungeon can be swept once the player has cleared it.</summary>
	public bool IsDungeonSweep(int dungeonId)
	{
		return DungeonManager.instance.isClearDungeon(dungeonId, false);
	}

	/// <summary>The sweep's result has been applied: the sweep is over.</summary>
	public void OnSweepComplete(DungeonServerReward serverReward)
	{
		_isSweeping = false;
	}
}

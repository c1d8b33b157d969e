/*
 * Tracks the progress of one defense dungeon run in a singleton that is created on first access.
 * It holds the current wave, the first wave, the last cleared wave, a restored flag and a map from
 * monster instance ID to spawn position string. StartGame resets this state through Init and tells
 * the server the game has started. GetDefenseData takes a snapshot that RestoreDefenseData can
 * later rebuild; the rebuilt run stays flagged as restored until FinishRestoration runs.
 * SendGameResult reports the reached wave, and a counter limits how often log transfers are
 * allowed.
 */
using System.Collections.Generic;

public class DungeonDefenseManager
{	
	#region class Data
	
	/// <summary>
	/// Holds one initSpawnPositions pair as a list entry, so that Data can carry the map;
	/// GetDefenseData and RestoreDefenseData convert between the two forms.
	/// </summary>
	public class InitSpawnPosition
	{
		public string position;
		public long instanceID;
	}
	
	/// <summary>
	/// waveCount is the wave in progress, not the last cleared one, and RestoreDefenseData passes
	/// it to Init as the first wave.
	/// </summary>
	public class Data
	{
		public int waveCount;
		public int lastClearedWaveCount;
		public List<InitSpawnPosition> initSpawnPosition;
	}
	
	#endregion class Data
	
	private static DungeonDefenseManager _instance;
	
	private int _currentWave = 1;
	public int currentWave
	{
		get { return _currentWave; }
	}
	private int firstWave = 1;
	
	public WaveStatus waveStatus = WaveStatus.None;
	bool _isRestored = false;
	public bool isRestored
	{
		get { return _isRestored; }
	}
	public int lastWave = -1;
	public string currentTargetTag = string.Empty;
	
	public bool isAutoEnabled = false;
	public WaveMissionType waveMissionType;
	
	public int currentProtectRange = 1;
	
	public string commonBossTag = "DEFENSE_BOSS";
	
	// 서버로 부터 몬스터 ID와 스폰될 좌표가 Dictionary로 전해진다.	
	public Dictionary<long, string> initSpawnPositions;
	// 해당 좌표로 몬스터가 스폰되었음을 나타낸다.
	public bool isSpawnInitPosition;
	
	// 생존모드로 도달한 단계를 보고해줌, 재접속시 활용됨
	public int lastClearedWaveCount;
	
	public int previousWave
	{
		get { return currentWave - 1; }
	}
	
	private int logTransferCount = 0;
	private int maxLogTransferCount = 5;
	
	public static DungeonDefenseManager instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new DungeonDefenseManager();
			}
			return _instance; 
		}
	}


	public bool isExitFromMenu;
	public bool isPreparingNextWave;
	/// <summary>
	/// Replaces the spawn map with an empty one and derives lastClearedWaveCount from the start
	/// wave, so Init(4) gives current wave 4 and last cleared 3.
	/// </summary>
	public void Init(int firstWave = 1, bool isRestored = false)
	{
		this.firstWave = firstWave;
		this._currentWave = firstWave;
		this._isRestored = isRestored;
		
		isAutoEnabled = false;
		waveMissionType = WaveMissionType.KillAll;
		lastWave = -1;
		initSpawnPositions = new Dictionary<long, string>();
		isSpawnInitPosition = false;
		lastClearedWaveCount = firstWave - 1;
		logTransferCount = 0;
		
		isExitFromMenu = false;

		isPreparingNextWave = false;

		isSentDungeonResult = false;
	}
	
	public void RestoreDefenseData(Data restoreData)
	{
		Init(restoreData.waveCount, true);
		// Overrides the firstWave - 1 value from Init with the saved value: waveCount 7 with saved
		// lastCleared 5 keeps 5, not 6.
		lastClearedWaveCount = restoreData.lastClearedWaveCount;
		
		// Needs a non-null list; snapshots from GetDefenseData always have one.
		for (int i = 0; i < restoreData.initSpawnPosition.Count; ++i)
		{
			SetInitSpawnPosition(restoreData.initSpawnPosition[i].instanceID, restoreData.initSpawnPosition[i].position);
		}
	}
	public void IncreaseWaveCount()
	{
		_currentWave++;
	}
	
	public void StartGame()
	{
		// With default arguments the run starts at wave 1 and is not restored.
		Init();
		
		NetworkManager.instance.SendDefenseStartGame(DungeonManager.instance.curDungeonId, true);
	}

	public bool isSentDungeonResult = false;
	public void SendGameResult(int waveCount)
	{
		DungeonType dungeonType = (DungeonType)DungeonManager.instance.curDungeon.dgType;
		int dungeonClear = 1;

		StatChangeTraceLogManager.instance.SetWaveCount(waveCount);

		if (NetworkManager.instance.SendDefenseGameResult(LordUserManager.instance.lordUser.dungeonKey, LordUserManager.instance.lordData.lordGauge, DungeonManager.instance.curDungeonId, dungeonClear, waveCount, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog()))
		{
			// Stays false when the send call returns false; only Init clears it again.
			isSentDungeonResult = true;
		}
	}

	// 몬스터 ID와 스폰할 좌표를 리턴
	public string GetInitSpawnPosition(long instanceID)
	{
		string position = string.Empty;
		// An invalid ID returns the empty string without touching the map.
		if (!Global.IsValidValue(instanceID))
			return position;
		
		// On a miss, TryGetValue sets position to null, so an unknown ID returns null rather than
		// an empty string.
		if (initSpawnPositions.TryGetValue(instanceID, out position))
		{
			return position;
		}
		return position;
	}
	
	public void SetInitSpawnPosition(long instanceID, string position)
	{
		if (Global.IsInvalidValue((float)instanceID))
			return;
		
		// Creates the map here in case Init has not run yet.
		if (initSpawnPositions == null)
		{
			initSpawnPositions = new Dictionary<long, string>();
		}
		
		// 같은 instanceID는 들어온 적이 없다.
		if (initSpawnPositions.ContainsKey(instanceID))
		{
			// A repeated ID overwrites the stored position, so the last write wins.
			initSpawnPositions[instanceID] = position;
		}
		else
		{
			initSpawnPositions.Add(instanceID, position);
		}
	}
	
	public Data GetDefenseData()
	{
		Data data = new Data();
		data.waveCount = _currentWave;
		// The list is never null, and it stays empty when no spawn map exists.
		data.initSpawnPosition = new List<InitSpawnPosition>();
		data.lastClearedWaveCount = lastClearedWaveCount;

		if (initSpawnPositions != null)
		{
			foreach (var pair in initSpawnPositions)
			{
				InitSpawnPosition initSpawn = new InitSpawnPosition();
				initSpawn.instanceID = pair.Key;
				initSpawn.position = pair.Value;
				data.initSpawnPosition.Add(initSpawn);
			}
		}
		return data;
	}
	
	// 디펜스 던전 출력을 마칠때 유저의 조작과 무관하게 처리되어 던전을 끝내도록 처리해야 할 때 사용
	public void FinishRestoration()
	{
		_isRestored = false;
	}

	public void IncreaseLogTransferCount()
	{
		++logTransferCount;
	}
	/// <summary>
	/// 25% 확률로 식별 로그를 보내고 5회~ 리턴 false
	/// </summary>
	/// <returns><c>true</c>, if log transfer available was ised, <c>false</c> otherwise.</returns>
	public bool IsLogTransferAvailable()
	{
		// This check does not raise the count; callers must call IncreaseLogTransferCount. With a
		// maximum of 5, a count of 5 still passes and 6 fails.
		if (logTransferCount > maxLogTransferCount)
			return false;

		if (!UtilFunc.PassProbability(25))
			return false;
		
		return true;
	}
}

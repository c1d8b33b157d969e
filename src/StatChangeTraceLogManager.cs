using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zlib;

/// <summary>
/// Keeps the trace of a battle that the server may ask for as a replay: the state of each
/// creature when it dies or the game ends, every abusing score that the battle raised, the wave
/// reached and when the game ended. The battle result sends it compressed when the dungeon or
/// another issue calls for a replay.
/// </summary>
public class StatChangeTraceLogManager
{
	/// <summary>Another reason than the dungeon itself to send the replay.</summary>
	public enum ANOTHER_ISSUE
	{
		IsNONE,
		AbusingScore,
	}

	/// <summary>The same reasons under the name some result senders use.</summary>
	public static class HappenIssue
	{
		public const ANOTHER_ISSUE None = ANOTHER_ISSUE.IsNONE;
	}

	/// <summary>The same reasons under the name some result senders use.</summary>
	public static class IsueResult
	{
		public const ANOTHER_ISSUE None = ANOTHER_ISSUE.IsNONE;
	}

	/// <summary>One creature's state as the trace records it.</summary>
	[Serializable]
	public class CreatureTrace
	{
		public string name;
		public CharacterType characterType;
		public int turnNo;
		public int hp;
		public int mp;
		public bool isGameEnd;
	}

	/// <summary>One abusing score raised in the battle, with what caused it.</summary>
	[Serializable]
	public class AbusingScoreOccur
	{
		public int scoreType;
		public int turnNo;
		public string name;
		public AbusingScoreCauseKind causeKind;
		public int statKind;
		public int value;
		public int allowedValue;
	}

	/// <summary>The trace of one battle; the snapshot keeps it to resume the battle.</summary>
	[Serializable]
	public class StatChangeTraceLog
	{
		public List<CreatureTrace> creatureTraces = new List<CreatureTrace>();
		public List<AbusingScoreOccur> abusingScoreOccurs = new List<AbusingScoreOccur>();
		public int waveCount;
		public DateTime gameEndTime;
		public bool isGameEnded;
	}

	private static readonly StatChangeTraceLogManager _instance = new StatChangeTraceLogManager();
	public static StatChangeTraceLogManager instance
	{
		get { return _instance; }
	}

	private StatChangeTraceLog _log = new StatChangeTraceLog();
	public StatChangeTraceLog log
	{
		get { return _log; }
	}

	private ANOTHER_ISSUE _anotherIsueToSendReplay = ANOTHER_ISSUE.IsNONE;
	public ANOTHER_ISSUE AnotherIsueToSendReplay
	{
		get { return _anotherIsueToSendReplay; }
	}

	/// <summary>Whether what happened in this battle itself (an abusing score) calls for the replay.</summary>
	public bool IsDungeonToSendReplay
	{
		get { return _log.abusingScoreOccurs.Count > 0; }
	}

	private StatChangeTraceLogManager()
	{
	}

	/// <summary>
	/// Records a creature's state; when the game ended before, this is the next battle and its
	/// trace starts anew.
	/// </summary>
	public void AddCreatureTraceLog(Character character, bool isGameEnd = false)
	{
		StartNewLogIfEnded(isGameEnd);
		CreatureTrace trace = new CreatureTrace();
		trace.name = character.name;
		trace.characterType = character.characterType;
		trace.turnNo = GameStage.instance == null ? 0 : (int)GameStage.instance.currentTurnNo;
		trace.hp = character.stats.hp;
		trace.mp = character.stats.mp;
		trace.isGameEnd = isGameEnd;
		_log.creatureTraces.Add(trace);
	}

	/// <summary>Records an abusing score: its type, turn, creature, cause, which stat and its value against the allowed one.</summary>
	public void AddAbusingScoreOccurLog(int scoreType, int turnNo, Character owner, AbusingScoreCauseKind causeKind, int statKind, int value, int allowedValue = 0)
	{
		StartNewLogIfEnded(false);
		AbusingScoreOccur occur = new AbusingScoreOccur();
		occur.scoreType = scoreType;
		occur.turnNo = turnNo;
		occur.name = owner == null ? null : owner.name;
		occur.causeKind = causeKind;
		occur.statKind = statKind;
		occur.value = value;
		occur.allowedValue = allowedValue;
		_log.abusingScoreOccurs.Add(occur);
	}

	public void SetWaveCount(int waveCount)
	{
		_log.waveCount = waveCount;
	}

	public void SetGameEndTime()
	{
		_log.gameEndTime = UtilFunc.GetUtcNow();
		_log.isGameEnded = true;
	}

	/// <summary>At the game's end: an abusing score counted for the lord is another reason to send the replay.</summary>
	public void CheckSendReplayCause()
	{
		_anotherIsueToSendReplay = AbusingScoreManager.instance.abusingScore > 0 ? ANOTHER_ISSUE.AbusingScore : ANOTHER_ISSUE.IsNONE;
	}

	/// <summary>The trace as JSON, deflated and in Base64, as the result packets carry it.</summary>
	public string CompressedTraceLog()
	{
		byte[] json = Encoding.UTF8.GetBytes(UtilFunc.JsonSerialize(_log));
		using (MemoryStream output = new MemoryStream())
		{
			using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
			{
				deflate.Write(json, 0, json.Length);
			}
			return Convert.ToBase64String(output.ToArray());
		}
	}

	private void StartNewLogIfEnded(bool isGameEnd)
	{
		if (_log.isGameEnded && !isGameEnd)
		{
			_log = new StatChangeTraceLog();
			_anotherIsueToSendReplay = ANOTHER_ISSUE.IsNONE;
		}
	}
}

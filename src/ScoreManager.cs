/*
 * Tracks the score, turn counts and grade of the current battle in one eagerly built singleton.
 * StartGame or ResumeGame set the turn totals, and StartTurn updates the remaining turns. During
 * play the Add methods raise the score and push it to EventGenerator. After the battle,
 * CalculateFinalScore applies the remaining-turn multiplier and CalculateScoreGrade picks the
 * grade. PVP, ArcadeDungeon and DimensionBreak stages and scenario dungeons are excluded from
 * scoring. Values are held in ObscuredTypes so they sit encrypted in memory.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class ScoreManager
{
	#region member variables
	static readonly ScoreManager _instance = new ScoreManager();

	private ScoreTable scoreTable;

	private ObscuredInt _totalScore  = 0;
	public int totalScore { get { return _totalScore; } }
	
	public ObscuredInt totalTurn = 0;	
	public ObscuredInt remainTurn = 0;

	private ObscuredInt standardScore = 0;

	/// <summary>
	/// The grade is stored as an ObscuredByte and is cast through byte in both directions. Lower
	/// byte values are better grades: B is the ceiling, and GetRewardCount gives lower values more
	/// rewards.
	/// </summary>
	private ScoreGradeType _curGrade { get { return (ScoreGradeType)(byte)__curGrade; } set { __curGrade = (ObscuredByte)(byte)value; } }
	public ScoreGradeType curGrade { get{ return _curGrade; } set { _curGrade = value; } }

	private ObscuredByte __curGrade = (ObscuredByte)(byte)ScoreGradeType.B;

	private ObscuredBool _isTakeBestGrade = false;
	public bool isTakeBestGrade { get { return _isTakeBestGrade; } }	
	private ObscuredBool _isIgnoreTurn = false;
	public void SetIgnoreTurn() { _isIgnoreTurn = true; }

	#endregion member variables

	#region constructors
	private ScoreManager() 
	{
		 // Only the first score table row is used, and it is loaded once, when the singleton is
		 // built.
		 scoreTable = ScoreTableManager.GetDataAtIndex (0);
	}
	#endregion


	#region properties
	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static ScoreManager instance
	{
		get {
			return _instance;
		}
	}
	#endregion properties

	#region public methods

	public void StartGame()
	{
		_isIgnoreTurn = false;
		_totalScore = 0;		
		remainTurn = 0;
		totalTurn = GameStage.instance.maxTurnNo;
		standardScore = DungeonManager.instance.curMonsterCount * scoreTable.standard;
		_curGrade = ScoreGradeType.B;

		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}

	public void Clear()
	{
		_isIgnoreTurn = false;
		_totalScore = 0;		
		remainTurn = 0;
		standardScore = 0;
		_curGrade = ScoreGradeType.B;
		_isTakeBestGrade = false;
	}
	
	public void StartTurn()
	{		

		// currentTurnNo is treated as zero-based: with maxTurnNo 20, turn 0 leaves 19 remaining.
		// The result can go negative, and CalculateFinalScore clamps it.
		remainTurn = totalTurn - (GameStage.instance.currentTurnNo+1);
	}

	public void EndTurn()
	{
	}

	public void StartSystemTurn()
	{

	}

	public void Update()
	{

	}

	public void ResumeGame()
	{
		totalTurn = GameStage.instance.maxTurnNo;
		remainTurn = totalTurn - (GameStage.instance.currentTurnNo+1);
		standardScore = DungeonManager.instance.curMonsterCount * scoreTable.standard;
		_curGrade = ScoreGradeType.B;
	}
		
	public void RestoreTotalScore(int totalScore)
	{
		_totalScore = totalScore;
	}
	
	public void AddStrategyBonus(ScoreType scoreType)
	{
		if( GameStage.instance.stageType == GameStageType.PVP || 
		   GameStage.instance.stageType == GameStageType.ArcadeDungeon ||
		   GameStage.instance.stageType == GameStageType.DimensionBreak)
			return;

		if( GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType) == true )
			return;

		// Counts how many of the four strategy flags are set and picks the matching tactics score.
		// With no flag set, the bonus stays 0 and the unchanged score is still sent to
		// EventGenerator.
		int strategycount = 0;
		int bonus = 0;
		if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.Topography))
			strategycount += 1;
		if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.Cooperation))
			strategycount += 1;
		if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.Direction))
			strategycount += 1;
		if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.Synastry))
			strategycount += 1;
		
		switch(strategycount)
		{
		case 1:		
			bonus=scoreTable.tactics1Score;
			break;

		case 2:		
			bonus=scoreTable.tactics2Score;
			break;

		case 3:		
			bonus=scoreTable.tactics3Score;
			break;

		case 4:		
			bonus=scoreTable.tactics4Score;
			break;
		}

		if( bonus >= 0)
		{
			_totalScore = _totalScore + bonus;
			EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
		}
	}
	
	
	public void AddKillBonus(ScoreType scoreType, int targetNum = 1)
	{
		if( GameStage.instance.stageType == GameStageType.PVP || 
		   GameStage.instance.stageType == GameStageType.ArcadeDungeon ||
		   GameStage.instance.stageType == GameStageType.DimensionBreak)
			return;

		if( GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType) == true )
			return;


		int bonus = 0;

		// Only the first matching flag counts, checked in the order NormalKill, OverKill, OneKill,
		// and the score is multiplied by targetNum. For example, two normal kills add 2 ×
		// killScore.
		if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.NormalKill))
			bonus = scoreTable.killScore * targetNum;
		else if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.OverKill))
			bonus = scoreTable.overkillScore * targetNum;
		else if( UtilFunc.HasFlag<ScoreType>( scoreType, ScoreType.OneKill))
			bonus = scoreTable.onekillScore * targetNum;

		_totalScore = _totalScore + bonus;
		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}
	
	public void AddLordSkillBonus()
	{
		if( GameStage.instance.stageType == GameStageType.PVP || 
		   GameStage.instance.stageType == GameStageType.ArcadeDungeon ||
		   GameStage.instance.stageType == GameStageType.DimensionBreak ||
		   DungeonManager.instance.IsCurrentDungeonType(DungeonType.Scenario))
			return;
		
		_totalScore = _totalScore + scoreTable.lordScore;
		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}
	
	public void CalculateFinalScore()
	{
		if( GameStage.instance.stageType == GameStageType.PVP || 
		   GameStage.instance.stageType == GameStageType.ArcadeDungeon ||
		   GameStage.instance.stageType == GameStageType.DimensionBreak)
			return;

		if( GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType) == true )
			return;

		remainTurn = Mathf.Max(0, remainTurn);
		// The multiplier is 1 + turn × remainTurn, so 4 turns left multiply the score by 1 + 4 ×
		// turn, and the product is truncated to int. With no turns left the score is unchanged.
		float totalTurnRate = 1f + scoreTable.turn * remainTurn;
		
		totalTurnRate *= _totalScore;
		_totalScore = (int)totalTurnRate;		
	}

	public void CalculateScoreGrade(bool isWin)
	{
		// Keeps the best grade across clears. With no earlier record, the new grade counts as
		// best. A grade worse than the recorded one is replaced by the recorded grade, and a
		// better one sets isTakeBestGrade. Only Clear resets that flag.
		DungeonClear toClear = DungeonManager.instance.GetDungeonClear(DungeonManager.instance.curDungeonId);
		ScoreGradeType finalScoreGrade = CalculateFinalScoreGrade(isWin);
		if( toClear == null)
		{
			_isTakeBestGrade = true;
		}
		else if( (byte)finalScoreGrade > (byte)toClear.scoreGrade)
		{
			_curGrade =  (ScoreGradeType)(byte)toClear.scoreGrade;
		}
		else if( (byte)finalScoreGrade < (byte)toClear.scoreGrade)
		{
			_isTakeBestGrade = true;
		}
	}
	
	private ScoreGradeType CalculateFinalScoreGrade(bool isWin)
	{
		if(isWin == false)
		{
			_curGrade = ScoreGradeType.B;
			return _curGrade;
		}
		
		// Counts camp entries that are not LordPlayer and subtracts them from the played team's
		// size. The result goes to GetScoreGrade as deadMemberCount, where each unit lowers the
		// grade one step; for example, a team of 5 with 4 such entries passes 1.
		int playedLordCount = 0;
		for(int i=0; i<GameStage.instance.playerCamp.Count; i++)
		{
			// LordPlayer 가 아닌 경우
			if((GameStage.instance.playerCamp[i] as LordPlayer) == null)
				playedLordCount++;
		}
		
		int playMemberCount = AttackTeamManager.instance.GetMemberCount(AttackTeamManager.instance.playedTeamIndex) - playedLordCount;
		// 실제 사용한 총 턴수
		_curGrade = GetScoreGrade(totalTurn, totalTurn - remainTurn, GameStage.instance.stageType, DungeonManager.instance.GetCurrentDungeonType(), DungeonManager.instance.curDungeon.regionId, playMemberCount);
		
		return _curGrade;
	}
	
	public ScoreGradeType GetScoreGrade(int dungeonTotalTurn, int clearTurn, GameStageType stageType = 0, DungeonType dungeonType = 0, int regionId = -1, int deadMemberCount = 0)
	{
		// The stage and dungeon types checked here return SS, as does the first region in
		// RegionDataManager. Guild raids take their grade from the current raid points instead.
		if( stageType == GameStageType.PVP || 		
		   stageType == GameStageType.ArcadeDungeon ||
		   stageType == GameStageType.NightMare ||
		   stageType == GameStageType.DimensionBreak)
		{
			return ScoreGradeType.SS;
		}
		
		if( GameRule.instance.IsScenarioDungeonType(dungeonType) )
		{
			return ScoreGradeType.SS;
		}
		
		if(stageType == GameStageType.InfinityDungeon)
		{
			return ScoreGradeType.SS;
		}
		
		if(stageType == GameStageType.GuildRaidDungeon)
		{
			int currentScore = BattleManager.instance.raidScoreManager.currentPoint;
			
			GuildRaidScoreGradeType guildRaidScoreGrade = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(currentScore);		
			return GameRule.instance.GetScoreGradeAsGuildRaidScoreGrade(guildRaidScoreGrade);
		}
	
		if(regionId == RegionDataManager.instance.data[0].regionId) // tutorial region
		{
			return ScoreGradeType.SS;
		}
		
		// When turns are ignored, the grade byte is 1 + deadMemberCount, capped at 4: 0 gives 1,
		// and 5 gives 4.
		if(_isIgnoreTurn)
		{
			int curGradeNum = Mathf.Min (4, 1 + deadMemberCount);
			return (ScoreGradeType)(byte)curGradeNum;
		}

		// Takes the first turn threshold at or above clearTurn, and its index + 1 +
		// deadMemberCount becomes the grade byte, capped at B. For example, thresholds [5, 8, 12]
		// with clearTurn 8 give index 1 and byte 2. If clearTurn is above every threshold, the
		// grade is B.
		int[] scoreGrades = ScoreTurnTableManager.instance.GetScoreGrades(dungeonTotalTurn);
		
		for(int i=0 ; i<scoreGrades.Length; i++)
		{
			if(scoreGrades[i] < clearTurn)
				continue;
			
			int scoregrade = i+1 + deadMemberCount;
			if( (byte)scoregrade > (byte)ScoreGradeType.B)				
				return ScoreGradeType.B;
			
			return (ScoreGradeType)(byte)scoregrade;
		}
		
		return ScoreGradeType.B;
	}

	public int GetRewardCount(ScoreGradeType gradeType)
	{
		// B gives 1 reward, and each grade step better adds one; a grade byte two below B gives 3.
		int Count = (byte)ScoreGradeType.B - (byte)gradeType + 1;
		return Count;
	}

	public int GetRewardCount(GuildRaidScoreGradeType gradeType)
	{
		ScoreGradeType scoreGradeType = GameRule.instance.GetScoreGradeAsGuildRaidScoreGrade(gradeType);
		return GetRewardCount(scoreGradeType);
	}
	#endregion
}

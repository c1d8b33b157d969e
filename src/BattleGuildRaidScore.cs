/*
 * Keeps the guild raid score for a battle. Damage passed to AddScore accumulates in addPoint for
 * the whole battle and in directPoint as a pending amount. Either directing method folds the
 * pending amount into currentPoint, sends it through EventGenerator and resets it. Clear resets
 * every point field and the flag, but leaves highScore and the limit fields untouched.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleGuildRaidScore {

	[HideInInspector] public int beforePoint = 0;
	[HideInInspector] public int addPoint = 0;
	[HideInInspector] public int currentPoint = 0;
	[HideInInspector] public bool IsOverHighScore = false;
	private int directPoint = 0;

	public int highScore = 0;

	/// <summary>
	/// The limit and its flag are stored as AntiCheat obscured values but exposed as a plain int
	/// and bool.
	/// </summary>
	private ObscuredInt _scoreLimit	= 0;
	public int scoreLimit
	{
		get { 
			return _scoreLimit;			
		}
		set
		{
			_scoreLimit = value;
		}
	}

	private ObscuredBool _scoreLimitSet	= false;
	public bool scoreLimitSet{
		get { 
			return _scoreLimitSet;			
		}
		set{
			_scoreLimitSet = value;
		}
	}

	public void InitGuildRaidScore(int currentScore)
	{
		this.beforePoint = currentScore;
		this.currentPoint = currentScore;		
	}

	public void OnUpdateScoreInit()
	{		
		highScore = GuildRaidManager.instance.GetTodayDungeonHighScore ();		
		EventGenerator.instance.UpdateGuildRaidScore (GuildRaidScoreGetType.InitScore, currentPoint);
	}

	public void AddScore(int reduceHP)
	{
		addPoint += reduceHP;		
		directPoint += reduceHP;
	}

	/// <summary>
	/// 턴시에 점수 연출
	/// </summary>
	public void StartTurnDirectingScore()
	{
		// Example: after AddScore(120) and AddScore(30), directPoint is 150, so a currentPoint of
		// 1000 becomes 1150 and is sent. A second call then returns early and sends no event.
		if (directPoint == 0) return;		
		currentPoint += directPoint;
		EventGenerator.instance.UpdateGuildRaidScore (GuildRaidScoreGetType.AddScore, currentPoint);
		directPoint = 0;
	}


	/// <summary>
	/// dying 상태에서 점수 연출
	/// </summary>
	public void DyingStateDirectingScore(Character dyingCharacter){		
		// Uses the same pending-to-current step as the turn version, so whichever runs first
		// consumes the pending points.
		if (directPoint == 0) return;
		currentPoint += directPoint;
		EventGenerator.instance.UpdateGuildRaidScore (GuildRaidScoreGetType.AddScore, currentPoint);
		directPoint = 0;
	}


	public void Clear()
	{
		addPoint = 0;
		beforePoint = 0;
		currentPoint = 0;
		directPoint = 0;
		IsOverHighScore = false;
	}
}

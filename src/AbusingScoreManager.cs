/// <summary>
/// Adds up the signs of tampering seen during a battle (changed stats, a lord skill cast
/// without gauge); the total goes with the battle's result to the server.
/// </summary>
public class AbusingScoreManager
{
	private static readonly AbusingScoreManager _instance = new AbusingScoreManager();
	public static AbusingScoreManager instance
	{
		get { return _instance; }
	}

	private int _abusingScore;
	public int abusingScore
	{
		get { return _abusingScore; }
	}

	private AbusingScoreManager()
	{
	}

	public void AddAbusingScore(int score)
	{
		_abusingScore += score;
	}
}

public enum ChallengePhaseDepth : byte
{
	Next,
	Before
}

/// <summary>
/// Numbering starts at 1, so the default value 0 matches no kind.
/// </summary>
public enum ChallengePhaseKind : byte
{
	CompareBossHp = 1,
	GameTurn = 2,
	OpponentCount = 3,
}

public enum ChallengeQuestState : byte
{
	//
	//아직 도래하지 않은 퀘스트
	//
	Empty,

	//
	//아직 도는 것이 아은 퀘스트
	//
	Lock,

	//
	//열린 퀘스트
	//
	Open,

	//
	//완료한 퀘스트
	//
	Clear,
	None
}

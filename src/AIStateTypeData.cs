using System;

/// <summary>
/// The behaviour a special spawner gives its monsters: how they move, which skills they use in
/// which order, whom they attack, the tag or tile they head for and how their AI may change.
/// </summary>
[Serializable]
public class AIStateTypeData
{
	public bool HasAIState;
	public SpawnMoveType moveType;
	public SpawnSkillSeqType skillseqType;
	public SpawnAttackType whoAttackType;
	public SpawnSkillSeqType conditionSkillIndexType;
	public string conditionSkillTargetTag = string.Empty;
	public string moveToTargetTag = string.Empty;
	public string moveToTargetPosition = string.Empty;
	public ChangeAIType changeAiType;
}

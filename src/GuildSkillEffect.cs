using System.Collections.Generic;

/// <summary>
/// One effect of a guild skill cast in battle: its row in the guild skill effect table (data),
/// the guild skill it belongs to (dataInfo), whom it works on (effectTarget, the skill's effectNN
/// target), the characters it holds and the turns it lasts.
/// </summary>
public class GuildSkillEffect
{
	/// <summary>
	/// The effects the battle's buff icons and the move range tell apart.
	/// </summary>
	public enum EffectId
	{
		DamageResistFromBoss,
		HpHealFortime,
		MoveDown,
	}

	public GuildSkillEffect(byte effectTarget, GuildSkillData data, GuildSkillInfo dataInfo)
	{
		this.effectTarget = effectTarget;
		this.data = data;
		this.dataInfo = dataInfo;
		multiTargetList = new List<MultiTarget>();
		affectTurnCount = 1;
	}

	public byte effectTarget { get; private set; }
	public GuildSkillData data { get; private set; }
	public GuildSkillInfo dataInfo { get; private set; }

	public List<MultiTarget> multiTargetList { get; private set; }
	/// <summary>Whether the effect lasts turns (and so is kept in a saved battle).</summary>
	public bool isRemainTurnInfluence { get; set; }
	public int affectTurnCount { get; set; }
	public int remainTurn { get; set; }
	/// <summary>The turn the effect began in.</summary>
	public byte startTurnNo { get; set; }
}

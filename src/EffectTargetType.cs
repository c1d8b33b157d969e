/// <summary>
/// Effect target choices, from single targets to party subsets and tile-based variants.
/// </summary>
public enum EffectTargetType
{
	Target,
	Caster,
	Party,
	Enemy,
	PartyScissors,
	PartyRock,
	PartyPaper,
	TargetOnly,
	TileTargetAlly,
	TileTargetEnemy,
	TileTargetPartyScissors,
	TileTargetPartyRock,
	TileTargetPartyPaper,
	PartyWithoutCaster
}

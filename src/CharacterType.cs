/// <summary>
/// Player is 0 and the default; None comes last, at 8.
/// </summary>
public enum CharacterType : byte
{
	Player,
	Monster,
	Npc,
	Ruler,
	MapItem,
	MapObject,
	TutorialPlayer,
	NightmareNPCPlayer,
	None
}

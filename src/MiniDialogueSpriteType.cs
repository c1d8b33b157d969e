/// <summary>
/// Speaker images of the tutorial mini dialogue.
/// </summary>
public enum MiniDialogueSpriteType
{
	guide,
}

/// <summary>
/// Three friendly hero indexes, numbered Normal 0, C2 1 and C3 2.
/// </summary>
public enum FriendlyHeroIndex
{
	Normal,
	C2,
	C3
}

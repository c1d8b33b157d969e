/// <summary>
/// Costume kinds start at 1: MaleLord 1, FemaleLord 2, Hero 3.
/// </summary>
public enum CostumeKind
{
	MaleLord = 1,
	FemaleLord,
	Hero
}

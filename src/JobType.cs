/// <summary>
/// A creature's job: the three sides of rock-paper-scissors. None is no job; Max counts the
/// jobs with None and has its own icon. The other names are the same three jobs under the names
/// the friend, mercenary and inventory sorts give them (as their comments pair them: Intellect
/// and GROUND_ATTACK are Rock, Dexterity and FLYING are Scissors, Strength and JUMP are Paper).
/// </summary>
public enum JobType : byte
{
	None = 0,
	Rock = 1,
	Scissors = 2,
	Paper = 3,
	Max = 4,

	NONE = None,
	Knight = Rock,
	Scissor = Scissors,
	Intellect = Rock,
	Dexterity = Scissors,
	Strength = Paper,
	GROUND_ATTACK = Rock,
	FLYING = Scissors,
	JUMP = Paper,
}

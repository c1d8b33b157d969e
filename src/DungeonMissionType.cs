/// <summary>
/// Main is 0, Sub00 to Sub09 are 1 to 10, and None is 11. Subjugation (a defeat-all mission) follows
/// None so the table numbers before it stay.
/// </summary>
public enum DungeonMissionType : byte
{
	Main,
	Sub00,
	Sub01,
	Sub02,
	Sub03,
	Sub04,
	Sub05,
	Sub06,
	Sub07,
	Sub08,
	Sub09,
	None,
	Subjugation
}

/// <summary>
/// Pairs a monster code string with its level as one copied value.
/// </summary>
public struct CreateMonster
{
	public string mon_code;
	public int mon_level;
}

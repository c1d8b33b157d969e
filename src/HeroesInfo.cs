/// <summary>
/// Two public int fields, hp and mp, both zero until they are set.
/// </summary>
public class HeroesInfo
{
	public int hp;
	public int mp;
}

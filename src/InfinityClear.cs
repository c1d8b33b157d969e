/// <summary>
/// One cleared stage of the infinity dungeon in the server's clear list: the dungeon (its id in
/// hex) and the season (yymm) it was cleared in.
/// </summary>
public class InfinityClear
{
	public string dg_code;
	public int yymm;
}

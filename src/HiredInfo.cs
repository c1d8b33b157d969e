using System.Collections.Generic;

/// <summary>
/// A creature lent as mercenary: the creature's own record with its costume and soul gears.
/// </summary>
public class HiredInfo : CreatureInfo
{
	public string costume_code;
	public List<string> soulgear_codes;
}

/// <summary>
/// The nine base stats of an equipment or rune, in the order of their GetValueAtIndex numbers;
/// max is their count.
/// </summary>
public enum EquipStatIndex
{
	hp,
	ap,
	mastery,
	cr,
	dr,
	dgr,
	hr,
	car,
	cadr,
	max,
}

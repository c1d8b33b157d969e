/// <summary>
/// Ways equipment is obtained, numbered from Smelt at 0 to None at 10.
/// </summary>
public enum EquipGoodsGetType
{
	Smelt,
	Drop,
	Expedition,
	Gacha,
	GachaCash,
	Mail,
	Grade,
	Transcend,
	Alchemy,
	Cheat,
	None
}

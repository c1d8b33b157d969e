/// <summary>
/// Four reward item kinds valued 0 to 3, with Max equal to 4.
/// </summary>
public enum PVPRewardItemType
{
	Gold,
	MansStone,
	Cash,
	Gacha,
	Max
}

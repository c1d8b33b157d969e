/// <summary>
/// The enum is byte-backed, with values 1 to 5 and None as 6, so the default value 0 matches no
/// member.
/// </summary>
public enum OptionChangeStoneType : byte
{
	RowOptionChangeStone = 1,
	MediumOptionChangeStone = 2,
	HighOptionChangeStone = 3,
	BestHighOptionChangeStone = 4,
	SpecialHighOptionChangeStone = 5,
	None = 6
}

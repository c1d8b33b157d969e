/// <summary>
/// What a grow-strong help tip element shows: its place in the tip list and the guide detail row.
/// A value kept in the element's field, so it needs no making before SetupData fills it.
/// </summary>
public struct GuideDetailInfo
{
	public int currentlistIndex;
	public GuideDetail detailInfo;
}

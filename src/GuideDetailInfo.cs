/// <summary>
/// The guide detail a help tip list element shows and its place in the list, read back when the
/// element is clicked.
/// </summary>
public struct GuideDetailInfo
{
	public int currentlistIndex;
	public GuideDetail detailInfo;
}

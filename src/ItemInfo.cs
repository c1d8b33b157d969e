/// <summary>
/// An item's count, its code and its index.
/// </summary>
public class ItemInfo
{
	public int item_count;
	public string item_code;
	public long item_idx;
}

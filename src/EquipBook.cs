/// <summary>
/// Plain data pairing an equipment code with a book index.
/// </summary>
public class EquipBook
{
	public string equip_code;
	public long book_idx;
}

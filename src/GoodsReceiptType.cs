/// <summary>
/// Receipt content of the laboratory (goods received at set hours); indexes the laboratory widget arrays.
/// </summary>
public enum GoodsReceiptType
{
	Energy,
}

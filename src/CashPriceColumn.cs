/// <summary>
/// Column numbers of the cash price table, for its lookups by value.
/// </summary>
public static class CashPriceColumn
{
	public const int cash = CashPriceTable.iCashPrice;
}

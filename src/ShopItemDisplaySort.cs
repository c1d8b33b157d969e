/*
 * Orders ShopData ascending by displayNum, treating equal display numbers as equal.
 */
using System.Collections.Generic;

public class ShopItemDisplaySort : IComparer<ShopData>
{
	public int Compare(ShopData val, ShopData val2)
	{
		if (val.displayNum > val2.displayNum)
		{
			return 1;
		}
		if (val.displayNum == val2.displayNum)
		{
			return 0;
		}
		return -1;
	}
}

/*
 * Plain data for a bingo board: a special card, light and bingo values, and added prints.
 */
using System.Collections.Generic;

public class BingoInfo
{
	public BingoCardInfo special_print;
	public int light;
	public int bingo;
	public List<int> add_print_list;
}

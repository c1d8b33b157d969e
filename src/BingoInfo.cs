using System.Collections.Generic;

public class BingoInfo
{
	public BingoCardInfo special_print;
	public int light;
	public int bingo;
	public List<BingoCardInfo> add_print_list;
}

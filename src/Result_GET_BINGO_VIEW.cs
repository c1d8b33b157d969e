/*
 * Carries event_id, an int bingo, special_print, and the bingo_reward and bingo_card lists.
 */
using System.Collections.Generic;

public class Result_GET_BINGO_VIEW : ResultPacket
{
	public int event_id;
	public int bingo;
	public BingoCardInfo special_print;
	public List<int> bingo_reward;
	public List<BingoCardInfo> bingo_card;
}

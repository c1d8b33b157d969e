/// <summary>
/// Plain data for one bingo card: its number, state, use_able value and card.
/// </summary>
public class BingoCardInfo
{
	public int num;
	public int state;
	public int use_able;
	public int card;
}

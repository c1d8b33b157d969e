public class BingoCardInfo
{
	public int num;
	public int state;
	public bool use_able;
	public int card;
}

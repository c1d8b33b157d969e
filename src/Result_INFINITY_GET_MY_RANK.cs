/// <summary>
/// Result holding one rank value whose default is -1 rather than 0.
/// </summary>
public class Result_INFINITY_GET_MY_RANK: ResultPacket
{
	public int	rank = -1;
}

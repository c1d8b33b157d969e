public class Result_WORLDBOSS_GET_TROPHY : ResultPacket
{
	public int[] trophy_arr = null;		// trophies the player holds
}

public class CHECK_Tsi_Bind
{
	public string nick_name;
	public string uid;
}

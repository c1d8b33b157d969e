/// <summary>
/// Result holding the site user id string from a certification check.
/// </summary>
public class Result_CHECK_CERTIFICATION : ResultPacket
{	
	public string site_user_id;
}

/// <summary>
/// The resource kinds a contents reward row names (its byte column), numbered as the server's
/// resource types.
/// </summary>
public static class RewardResType
{
	public const byte Cash = (byte)ServerResourceType.Cash;
	public const byte Gold = (byte)ServerResourceType.Gold;
	public const byte ManaStone = (byte)ServerResourceType.Manastone;
}

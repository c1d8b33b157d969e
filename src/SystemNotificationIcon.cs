/// <summary>
/// Max is the count of icons, five, not an icon.
/// </summary>
public enum SystemNotificationIcon
{
	Trophy,
	FriendshipPoint,
	Mission,
	Nightmare,
	WorldBossTrophy,
	Max
}

/// <summary>
/// Max is the count of icons, six, not an icon.
/// </summary>
public enum SystemNotificationIcon
{
	Trophy,
	FriendshipPoint,
	Mission,
	Nightmare,
	WorldBossTrophy,
	Achievement,
	Max
}

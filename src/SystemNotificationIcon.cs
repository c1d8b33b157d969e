/// <summary>
/// Max is the count of icons, five, not an icon.
/// </summary>
public enum SystemNotificationIcon
{
	Trophy,
	/// <summary>An achievement reached shows the trophy.</summary>
	Achievement = Trophy,
	FriendshipPoint,
	Mission,
	Nightmare,
	WorldBossTrophy,
	Max
}

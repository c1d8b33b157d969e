/// <summary>
/// Menus whose new-mark EventGenerator turns on or off.
/// </summary>
public enum MenuNotifyType
{
	FriendMadeNewGet,
	FriendNewGet,
	MailNewEventGet,
	MailNewFriendPointGet,
	MailNewNormalGet,
	MailNewRewardGet,
	ShowNewAchieve,
	ShowNewEquipment,
	ShowNewGene,
	ShowNewGuild,
	ShowNewHero,
	ShowNewInMainLobby,
	ShowNewMonster,
	ShowNewbieShop,
}

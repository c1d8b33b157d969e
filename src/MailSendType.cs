/// <summary>
/// Why a mail was sent.
/// </summary>
public enum MailSendType
{
	Cheat,
	GuildEvent,
	Present,
	Shop,
	ShopContents,
	ShopEvent,
	TimeEventReward,
}

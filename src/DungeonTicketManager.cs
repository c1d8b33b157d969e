/// <summary>
/// The ticket (riddle) dungeon: which mail's ticket pays the entry, and the result sent when the
/// battle ends.
/// </summary>
public class DungeonTicketManager
{
	private static readonly DungeonTicketManager _instance = new DungeonTicketManager();
	public static DungeonTicketManager instance
	{
		get { return _instance; }
	}

	/// <summary>The mail whose ticket enters the dungeon now being played.</summary>
	public long ticketMailIdx = -1;

	private DungeonTicketManager()
	{
	}

	/// <summary>Sends the battle's result: grade and score, monsters killed, abusing score and the trace log.</summary>
	public void SendGameResult(bool isWin)
	{
		if (isWin == false)
		{
			RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonFail);
		}

		// The ticket mail the game's second start spent leaves the client's box: a restart finds a held one.
		MailManager.instance.GetMailBox(MailKind.Mail).RemoveMail(ticketMailIdx);
		DungeonClientReward dungeonClientReward = LordUserManager.instance.dungeonClientReward;
		NetworkManager.instance.SendTicketDungeonGameResult(LordUserManager.instance.lordUser.dungeonKey, isWin,
			LordUserManager.instance.lordData.lordGauge, DungeonManager.instance.curDungeonId,
			(byte)ScoreManager.instance.curGrade, ScoreManager.instance.totalScore,
			dungeonClientReward.killedMonstersID.Count, AbusingScoreManager.instance.abusingScore,
			StatChangeTraceLogManager.instance.CompressedTraceLog());
	}
}

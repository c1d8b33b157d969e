using UnityEngine;

/// <summary>
/// The guild raid's dungeon detail: the dungeon detail, and its practice, which starts the raid's
/// dungeon as a game whose score counts for nothing (SendStartGuildRaidPractice; the answer starts
/// the battle, GuildRaidManager.StartGame, and its end sends the practice's result).
/// </summary>
public class GuildRaidDungeonDetailInfoGUI : DungeonDetailInfoGUI
{
	[SerializeField]
	private UIButton uiPracticeButton;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiPracticeButton.gameObject).onClick += OnPracticeButtonPressed;
	}

	private void OnPracticeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		StartPractice(DungeonManager.instance.curDungeonId);
	}

	/// <summary>
	/// Starts the raid's dungeon as a practice, with the team in play: the practice button's start and its Restart's.
	/// </summary>
	public static void StartPractice(int dungeonID)
	{
		NetworkManager.instance.SendStartGuildRaidPractice(dungeonID.ToString("X"), -1, -1, AttackTeamManager.instance.GetTeamCombatPower());
	}
}

using UnityEngine;

/// <summary>
/// One rival of the PVP matching: its lord, honour points and team power, and the button that starts a ranked game
/// against it.
/// </summary>
public class PVPMatchingListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNickName;
	[SerializeField]
	private UILabel uiLordLevel;
	[SerializeField]
	private UILabel uiHonourPoint;
	[SerializeField]
	private UILabel uiTeamCP;
	[SerializeField]
	private UIButton uiStartButton;

	private PVPMonsterManager _matchingTeam;

	private void Awake()
	{
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButtonPressed;
	}

	/// <summary>
	/// Shows the rival at the index of PVPManager.myMatchingPVPTeams; a row past the list hides.
	/// </summary>
	public void SetItemData(int index)
	{
		_matchingTeam = index >= 0 && index < PVPManager.instance.myMatchingPVPTeams.Count ? PVPManager.instance.myMatchingPVPTeams[index] : null;
		gameObject.SetActive(_matchingTeam != null);
		if (_matchingTeam == null)
			return;

		uiNickName.text = _matchingTeam.nickName;
		uiLordLevel.text = string.Format("Lv.{0}", _matchingTeam.lordLevel);
		uiHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), _matchingTeam.honourPoint);
		uiTeamCP.text = _matchingTeam.GetTeamCP().ToString();
	}

	private void OnStartButtonPressed(GameObject go)
	{
		if (_matchingTeam == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The rival's team is the opponent the game is played against.
		PVPManager.instance.SetOppPVPTeam(_matchingTeam);
		PVPManager.instance.StartGame(_matchingTeam.userId, false);
	}
}

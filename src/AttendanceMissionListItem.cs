using UnityEngine;

/// <summary>
/// One mission (day) of an attendance mission or an activity: its order and progress, and the
/// button that takes its reward once it is complete and not yet rewarded.
/// </summary>
public class AttendanceMissionListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiOrderLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UIButton uiRewardButton;
	[SerializeField]
	private GameObject uiRewardedMark;

	private AchievementEventInfo mission;

	private void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButton;
	}

	public void SetMission(AchievementEventInfo mission)
	{
		this.mission = mission;
		uiOrderLabel.text = mission.order.ToString();
		uiCountLabel.text = mission.count.ToString();
		uiRewardButton.gameObject.SetActive(mission.is_complete && !mission.is_reward);
		uiRewardedMark.SetActive(mission.is_reward);
	}

	private void OnRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetAttendanceMissionReward(mission.event_id, DataFunc.ConvertHexU32(mission.eacv_code));
	}
}

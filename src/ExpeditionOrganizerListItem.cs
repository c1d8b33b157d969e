using UnityEngine;

/// <summary>
/// One region of the expedition table in the organizer: its name and time; a tap chooses it.
/// </summary>
public class ExpeditionOrganizerListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiRegionName;
	[SerializeField]
	private UILabel uiTime;
	[SerializeField]
	private GameObject uiSelectedMark;

	private ExpeditionOrganizerGUI owner;
	private ExpeditionReward reward;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnSelect;
	}

	public void SetData(ExpeditionOrganizerGUI organizer, ExpeditionReward data, bool isSelected)
	{
		owner = organizer;
		reward = data;
		RegionData region = RegionDataManager.GetDataWithValue(0, data.regionId);
		uiRegionName.text = region == null ? string.Empty : region.regionName;
		uiTime.text = data.time.ToString();
		uiSelectedMark.SetActive(isSelected);
	}

	private void OnSelect(GameObject go)
	{
		if (owner == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		owner.SelectRegion(reward.regionId);
	}
}

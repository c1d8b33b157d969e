using UnityEngine;

/// <summary>
/// One expedition out: its region and the seconds until it is back; the reward button takes the
/// reward of one that is back.
/// </summary>
public class ExpeditionListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiRegionName;
	[SerializeField]
	private UILabel uiLeftTime;
	[SerializeField]
	private UIButton uiRewardButton;

	private ExpeditionInfo expeditionInfo;

	private void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButton;
	}

	public void SetData(ExpeditionInfo info)
	{
		expeditionInfo = info;
		RegionData region = RegionDataManager.GetDataWithValue(0, info.regionID);
		uiRegionName.text = region == null ? string.Empty : region.regionName;
		uiLeftTime.text = info.leftSeconds.ToString();
		uiRewardButton.gameObject.SetActive(info.status == ExpeditionStatus.Finish);
	}

	private void OnRewardButton(GameObject go)
	{
		if (expeditionInfo == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRewardExpedition(expeditionInfo.expeditionID, false);
	}
}

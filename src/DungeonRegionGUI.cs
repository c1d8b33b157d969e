using UnityEngine;

/// <summary>
/// A region on the dungeon world map: its name from the region table, the flicker played
/// when the region has just opened, and a touch that enters the region's dungeon list.
/// </summary>
public class DungeonRegionGUI : MonoBehaviour
{
	[SerializeField]
	private int _regionID;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private GameObject uiFlicEffect;

	public int regionID
	{
		get { return _regionID; }
	}

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClickRegion;
	}

	private void OnClickRegion(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(_regionID);
	}

	public void InitRegion()
	{
		RegionData region = RegionDataManager.GetData(_regionID);
		uiNameLabel.text = region == null ? string.Empty : region.regionName;
		uiFlicEffect.SetActive(false);
	}

	public void OnAniFlicByNewRegion()
	{
		uiFlicEffect.SetActive(true);
		AnimationUtil.PlayTween(uiFlicEffect, true);
	}
}

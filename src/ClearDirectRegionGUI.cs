using UnityEngine;

/// <summary>
/// The clear of a region told on the world map: the region's name, until the player touches it.
/// While it tells the clear of Ashan (region 272, behind which the red ocean rises) or of the
/// region of the dungeon before the hidden dungeon (moon island), the world map leaves the sight
/// those clears bring to this direction.
/// </summary>
public class ClearDirectRegionGUI : WindowGUI
{
	private const int AshanRegionID = 272;

	public static bool isAshanClearDirecting { get; private set; }
	public static bool isMoonIslandClearDirecting { get; private set; }

	[SerializeField]
	private UILabel uiRegionNameLabel;
	[SerializeField]
	private GameObject uiTouchArea;

	protected override void Awake()
	{
		UIEventListener.Get(uiTouchArea).onClick += OnTouch;
	}

	public override bool OpenWindow()
	{
		int regionID = GameConfig.instance.clearDirectRegeionID;
		RegionData region = RegionDataManager.GetData(regionID);
		uiRegionNameLabel.text = region == null ? string.Empty : region.regionName;

		RouteData hiddenRoute = RouteDataManager.instance.preHideHighHumandRouteData;
		DungeonData preHiddenDungeon = hiddenRoute == null ? null : DungeonDataManager.GetData(hiddenRoute.predgId);
		isAshanClearDirecting = regionID == AshanRegionID;
		isMoonIslandClearDirecting = preHiddenDungeon != null && regionID == preHiddenDungeon.regionId;

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		isAshanClearDirecting = false;
		isMoonIslandClearDirecting = false;
		return base.CloseWindow();
	}

	private void OnTouch(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}

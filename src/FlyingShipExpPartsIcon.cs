/*
 * Shows one flying ship part with its icon and current level, and reports taps by the part's
 * index. UpdateByData derives that index from the table row and reads the level from the world
 * boss ship info. Taps therefore carry a real index only after an update.
 */
using UnityEngine;

public class FlyingShipExpPartsIcon : MonoBehaviour
{
	public delegate void OnButtonPressedHandler(int iconIndex);
	public event OnButtonPressedHandler OnButtonPressedEvent;
	
	[SerializeField] private UISprite uiIcon = null;
	[SerializeField] private UILabel uiLevelLabel = null;
	[SerializeField] private GameObject uiSelect = null;
	[SerializeField] private UIButton uiButtonOn = null;
	
	// 비행선 각 파츠 idx. (0 - 4)
	[HideInInspector] public int iconIdx = -1;
	
	int partsLv = -1;	// 현재 Icon Level

	//Event Section
	
	void Awake()
	{
	}
	
	void OnEnable()
	{
		UIEventListener.Get(this.gameObject).onClick += OnButtonsPressed;
	}

	void OnDisable()
	{
		UIEventListener.Get(this.gameObject).onClick -= OnButtonsPressed;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDestroy()
	{
	}

	public void UpdateByIndex(int idx)
	{
		ExpeditionPartTable data = ExpeditionPartTableManager.GetDataAtIndex(idx);
		UpdateByData(data);
	}
	
	public void UpdateByData(ExpeditionPartTable data)
	{
		// A missing row leaves the previous icon, level and index unchanged.
		if(data == null)
		{
			return;
		}

		// Table rows are 1-based while the index is 0-based. Row 1 gives index 0, which also
		// indexes the ship's partLevel array.
		iconIdx = data.row - 1;
		
		uiIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.icon, string.Empty);
		uiIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(data.icon, string.Empty);
		
		ChangeIconLevel(WorldBossRaidManager.instance.worldBossShipInfo.partLevel[iconIdx]);
	}
	
	public void ChangeIconLevel(int level)
	{
		partsLv = level;
		uiLevelLabel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
	}
	
	public void OnIconSelect(bool isSelect)
	{
		uiSelect.gameObject.SetActive(isSelect);
	}
	
	//Event Section
	
	///////////////////////
	// Private Section

	private void OnButtonsPressed(GameObject go)
	{
		// The touch sound plays even when nothing listens to the event.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnButtonPressedEvent != null)
		{
			OnButtonPressedEvent(iconIdx);
		}
	}
}

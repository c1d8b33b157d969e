/*
 * Shows one lord mastery node with its icon, reserved level, open state and a route marker, and
 * raises an event with itself when tapped. The column and row properties read the data set by
 * UpdateMastery, so that call must come first.
 */
using System.Collections.Generic;
using UnityEngine;

public class LordMasteryIcon : MonoBehaviour
{
	public delegate void OnButtonPressedHandler(LordMasteryIcon icon);
	public event OnButtonPressedHandler OnButtonPressedEvent;

	[SerializeField] private UISprite uiIcon = null;
	[SerializeField] private UILabel uiLevel = null;
	[SerializeField] private GameObject uiSelect = null;
	[SerializeField] private SpriteOnOff uiOnOff = null;
	[SerializeField] private GameObject uiRoute = null;
	
	public LordMasteryUpgrade data;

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
	
	///////
	public int column
	{
		get
		{
			return data.originalMastery.columnNo;
		}
	}
	
	public int row
	{
		get
		{
			return data.originalMastery.rowNo;
		}
	}
	
	public void UpdateMastery(LordMasteryUpgrade masteryData)
	{
		data = masteryData;

		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = data.originalMastery.iconString;
		
		uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), data.reservedLevel);
		
		// A mastery that is not open is drawn in the Off state.
		if(!data.isOpen)
			uiOnOff.state = ButtonState.Off;
		else
			uiOnOff.state = ButtonState.On;
		
		TurnOnRouteAsInfluence();
	}
	
	private void TurnOnRouteAsInfluence()
	{
		// The marker is reset before the scan so a reused icon does not keep an old route.
		uiRoute.SetActive(false);
		
		List<LordMasteryUpgrade> container = LordMasteryUpgradeController.instance.masteryUpContainer;
		
		// The route turns on if any mastery in the same category requires this node's id and sits
		// in the same column. For example, with this node at id 10 in column 2, another node
		// requiring 10 in column 2 turns it on; in column 3 the route stays off.
		foreach(LordMasteryUpgrade checkData in container)
		{
			//여기는 현재 내 아이콘 기준 위에 연결 아이콘 켜주는 부분이다.
			
			if(checkData.originalMastery.masteryData.category != data.originalMastery.masteryData.category)
				continue;
			
			int tierID = checkData.originalMastery.masteryData.masteryidRequire;
			
			if(Global.IsInvalidValue(tierID))
				continue;
			
			if(tierID != data.originalMastery.masteryData.lmasteryId)
				continue;
			
			if(checkData.originalMastery.columnNo == data.originalMastery.columnNo)
			{
				uiRoute.SetActive(true);
			}
		}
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
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnButtonPressedEvent != null)
		{
			OnButtonPressedEvent(this);
		}
	}
}

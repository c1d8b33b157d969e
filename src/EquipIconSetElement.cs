/*
 * Shows one equipment item of a set as a reward icon, which can be framed by background and slot
 * sprites tinted by the item's color index. The reward icon is created from a shared prefab on the
 * first UpdateDisplay and reused afterwards.
 */
using UnityEngine;
using System.Collections.Generic;


public class EquipIconSetElement : MonoBehaviour
{
	[SerializeField] private GameObject iconParent = null;
	[SerializeField] private List<UISprite> uiBackgroundQualityList = null;
	[SerializeField] private List<UISprite> uiSlotFrameList = null;
	RewardIcon rewardIcon = null;

	/// <summary>
	/// Offset of iconParent, indexed by isSetIcon: 0 for false and 1 for true.
	/// </summary>
	[SerializeField] private List<Vector2> positions = new List<Vector2>()
	{
		new Vector2(0, 0),					// when false
		new Vector2(-15, -12),				// when true
	};

	/// <summary>
	/// Indexed by the 1-based equipment color index minus one, so indexes 1 to 6 map to these six
	/// tints.
	/// </summary>
	[SerializeField] private List<Color> slotFrameTintColorList = new List<Color>()
	{
		new Color(114/255f, 126/255f, 131/255f),	// RGB 114, 126, 131 --> Hex 727E83
		new Color(161/255f, 201/255f, 108/255f),	// RGB 161, 201, 108 --> Hex A1C96C
		new Color(125/255f, 203/255f, 249/255f),	// RGB 125, 203, 249 --> Hex 7dcbf9
		new Color(225/255f, 136/255f, 103/255f),	// RGB 225, 136, 103 --> Hex E18867
		new Color(246/255f, 141/255f, 243/255f),	// RGB 246, 141, 243 --> Hex F68DF3
		new Color(255/255f, 211/255f, 96/255f),		// RGB 255, 211, 96 --> Hex FFD360
	};
	
	public void UpdateDisplay(EquipTable data, bool isSetIcon)
	{
		if (rewardIcon == null)
		{
			// The icon and its parent offset are set only at creation, so a later call with a
			// different isSetIcon keeps the first offset.
			iconParent.transform.localPosition = positions[isSetIcon ? 1 : 0];
			
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			rewardIcon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
			
			UtilFunc.SetTransform
			(
				rewardIcon.gameObject, 
				iconParent.transform,
				widget.rewardIconPrefab.transform
			);

			// iconParent의 위치에 차일드 아이콘이 위치할 수 있도록 zero로 현위치 초기화
			rewardIcon.transform.localPosition = Vector3.zero;	
		}
		
		rewardIcon.ShowIconAsEquipment(data.equipId, true, -1, true, true);
		
		rewardIcon.isEnableDetailPopup = true;
		rewardIcon.gameObject.SetActive(true);
		
		#region calculate backgrounds
		PortraitIconAsEquip equipIcon = new PortraitIconAsEquip();
		int equipIconColorIndex = equipIcon.GetEquipIconIndex(data);
		// An invalid color index stops here and leaves the background and frame sprites as they
		// were.
		if(Global.IsInvalidValue(equipIconColorIndex))
			return;
		#endregion
		
		#region set bg color by index
		for(int i = 0; i < uiBackgroundQualityList.Count; ++i)
		{
			uiBackgroundQualityList[i].gameObject.SetActive(isSetIcon);
			
			// The index is zero-padded to three digits, so 4 becomes UI_Table_Item_004.
			uiBackgroundQualityList[i].spriteName = string.Format("UI_Table_Item_{0:D3}", equipIconColorIndex);
		}
		#endregion
		
		#region set slot frame to grade and color
		for(int i = 0; i < uiSlotFrameList.Count; ++i)
		{
			uiSlotFrameList[i].gameObject.SetActive(isSetIcon);
			
			uiSlotFrameList[i].spriteName = string.Format("UI_Slot_Item_{0:D3}", data.equipGrade);
			uiSlotFrameList[i].color = slotFrameTintColorList[equipIconColorIndex - 1];
		}
		#endregion
	}
}

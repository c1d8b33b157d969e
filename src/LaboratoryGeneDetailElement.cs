/*
 * Holds one row of up to five creature portraits for the culture selection list. Awake creates the
 * five icons once and subscribes to their select events. SetCreaturesData shows the first count
 * icons, fills them and hides the rest. In selection mode, a tap clears every icon in this row,
 * marks the tapped one and reports the result to the popup set by SetSelectionListener.
 */
using UnityEngine;

public class LaboratoryGeneDetailElement : cUIScrollListBase
{
	private PortraitIconAsPlayer[] uiCreatureIcon = null;

	private UIScrollView uiScrollParent = null;

	#region LaboratoryGeneCultureSelectionPopup
	private int index;
	// 선택 가능한 아이템 설정 include pressed and disabled attribute
	private bool _isSelectionMode = false;
	public bool isSelectionMode
	{
		get { return _isSelectionMode; }
		set { _isSelectionMode = value; }
	}
	
	private LaboratoryGeneCultureSelectionPopupGUI selectionListener;
	#endregion LaboratoryGeneCultureSelectionPopup
	
	private void Awake()
	{
			if (uiCreatureIcon != null && uiCreatureIcon.Length > 0)	// dirty flag
			{
				return;
			}

		var prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Spaced 164 apart from -328, so the five icons sit at -328, -164, 0, 164 and 328 around
		// the row centre.
		uiCreatureIcon = new PortraitIconAsPlayer[5];
		for (int i = 0; i < 5; i++)
		{
			uiCreatureIcon[i] = Instantiate(prefabs.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(uiCreatureIcon[i].gameObject, this.transform, prefabs.playerIconPrefab.transform);
			var localPosition = Vector3.zero;
			localPosition.x = -328 + 164 * i;
			uiCreatureIcon[i].transform.localPosition = localPosition;
			uiCreatureIcon[i].OnSelectPortraitEvent += OnSelectPortrait;
		}	
	}

	private void Destroy()
	{
		for (int i = 0; i < 5; i++)
		{
			uiCreatureIcon[i].OnSelectPortraitEvent -= OnSelectPortrait;
		}
	}

	public void InitializePortraits()
	{
		for (int i = 0; i < 5; i++)
		{
			uiCreatureIcon[i].UpdateDisplayAtSelect(false);
			uiCreatureIcon[i].UpdateGeneSelect(false);
		}
	}

	private void OnSelectPortrait(PortraitIconBase item)
	{
		if (isSelectionMode == false)
		{
			return;
		}

		var portrait = item as PortraitIconAsPlayer;
		if (portrait == null)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			uiCreatureIcon[i].UpdateDisplayAtSelect(false);
			uiCreatureIcon[i].UpdateGeneSelect(false);
		}
		
		portrait.UpdateDisplayAtSelect(true);
		// UpdateGeneSelect reports whether the selection took; if not, the listener receives -1
		// and the culture button treats it as no choice.
		bool selected = portrait.UpdateGeneSelect(true);

		if (selectionListener != null)
		{
			selectionListener.SetSelectedCreature(selected ? item.dataID : -1);
		}
	}

	public void SetSelectionListener(LaboratoryGeneCultureSelectionPopupGUI listener)
	{
		selectionListener = listener;
	}
	
	public void SetDragParent(UIScrollView scrollParent)
	{
		uiScrollParent = scrollParent;
	}
	
	/// <summary>
	/// count must not exceed 5 or the lengths of creatureId and ratio; a ratio of 0 or less passes
	/// true as the second argument of UpdateDisplayAtNameGroup.
	/// </summary>
	public void SetCreaturesData(int index, int count, int[] creatureId, int[] ratio)
	{
		this.index = index;
		
		int i = 0;
		for (;i < count; i++)
		{
			CreatureData creatureData = CreatureDataManager.GetDataAtDataId(creatureId[i]);

			uiCreatureIcon[i].gameObject.SetActive(true);
			uiCreatureIcon[i].UpdateDisplayAtNameGroup(creatureData, ratio[i] <= 0 ? true : false);
			uiCreatureIcon[i].UpdateGeneSelect(false);
		}
		for (;i < uiCreatureIcon.Length; i++)
		{
			uiCreatureIcon[i].gameObject.SetActive(false);
		}
		if (isSelectionMode)
		{
			i = 0;
			for (; i < count; i++)
			{
				var localPosition = Vector3.zero;
				// Selection mode uses wider spacing than Awake: count 3 puts the icons at -350,
				// -175 and 0.
				localPosition.x = -350 + 175 * i;
				uiCreatureIcon[i].transform.localPosition = localPosition;
			}
		}
	}
}

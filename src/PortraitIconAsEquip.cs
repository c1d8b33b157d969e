using UnityEngine;

/// <summary>
/// Portrait icon of a piece of equipment: the enchant count and the disassembly lock over it, and
/// the colour index of its quality (1 Normal to 5 Legend, 6 for a set piece).
/// </summary>
public class PortraitIconAsEquip : PortraitIconBase
{
	private const int SetIconIndex = 6;

	[SerializeField]
	private GameObject uiEnchant;
	[SerializeField]
	private GameObject uiAssemblyLock;

	private void OnEnable()
	{
		HookTouch(true);
	}

	private void OnDisable()
	{
		HookTouch(false);
	}

	/// <summary>
	/// The colour index of the piece, or Global.InvalidValue for a quality without one.
	/// </summary>
	public int GetEquipIconIndex(EquipTable data)
	{
		if (data == null)
			return Global.InvalidValue;
		if (data.setgroupid > 0)
			return SetIconIndex;
		if (data.quality >= (byte)EquipQuality.Normal && data.quality <= (byte)EquipQuality.Legend)
			return data.quality;
		return Global.InvalidValue;
	}

	public void VisibleEnchant(bool isVisible)
	{
		uiEnchant.SetActive(isVisible);
	}

	public void UpdateDisplayAtAssemblyLock(bool isLock)
	{
		uiAssemblyLock.SetActive(isLock);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle panel of the character taking its turn: its name, hp and the buffs and debuffs it
/// carries. UpdateBattleInfo shows a character; UpdateBuffDebuffIcon refreshes the icons of the one
/// shown after a skill changed its effects.
/// </summary>
public class BattleInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiName;
	[SerializeField]
	private UILabel uiHPLabel;
	[SerializeField]
	private UISlider uiHpGauge;
	[SerializeField]
	private UITable uiBuffGrid;

	private Character owner;
	private readonly List<BuffDebuffIcon> buffDebuffList = new List<BuffDebuffIcon>();

	public void UpdateBattleInfo(Character character)
	{
		owner = character;
		if (owner == null || owner.stats == null)
		{
			CloseWindow();
			return;
		}

		CreatureData creature = CreatureDataManager.GetData(owner.data.id);
		uiName.text = creature == null ? string.Empty : creature.name;
		uiHPLabel.text = string.Format("{0}/{1}", owner.stats.hp, owner.stats.maxHp);
		uiHpGauge.value = owner.stats.maxHp > 0 ? (float)owner.stats.hp / owner.stats.maxHp : 0f;
		UpdateBuffDebuffIcon();
		OpenWindow();
	}

	/// <summary>
	/// One icon per buff or debuff the shown character carries; the list only grows, spare icons hide.
	/// </summary>
	public void UpdateBuffDebuffIcon()
	{
		List<StatusEffect> effects = (owner == null || owner.effects == null) ? new List<StatusEffect>() : owner.effects.GetEffectContinerCanShowBuffIcon();
		for (int i = 0; i < effects.Count; ++i)
		{
			if (buffDebuffList.Count <= i)
			{
				WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				BuffDebuffIcon newIcon = Instantiate(widgetPrefabs.buffDebuffGUIPrefab) as BuffDebuffIcon;
				newIcon.transform.parent = uiBuffGrid.transform;
				buffDebuffList.Add(newIcon);
			}
			buffDebuffList[i].UpdateIconSkill(effects[i].statusEffectData, effects[i].remainTurnNum);
			buffDebuffList[i].gameObject.SetActive(true);
		}
		for (int i = effects.Count; i < buffDebuffList.Count; ++i)
		{
			buffDebuffList[i].gameObject.SetActive(false);
		}
		uiBuffGrid.Reposition();
	}
}

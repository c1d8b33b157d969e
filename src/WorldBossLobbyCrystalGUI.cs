using UnityEngine;

/// <summary>
/// The crystal lab of the world boss port: a row for each crystal skill of the ship (the crystal skill table's), whose tap
/// raises that skill (SendShipSkillLv at its place, in the running cycle); its answer (WorldBossEvent.CrystalSkill_UP_COMPLETE)
/// has taken the materials. The close button closes it.
/// </summary>
public class WorldBossLobbyCrystalGUI : WorldBossPopupWindow
{
	[SerializeField]
	private UIScrollView2 uiSkillScroll;

	/// <summary>
	/// The row each skill is shown in.
	/// </summary>
	[SerializeField]
	private UIButton uiSkillRow;

	protected override void Awake()
	{
		base.Awake();
		uiSkillRow.gameObject.SetActive(false);
	}

	public override bool OpenWindow()
	{
		uiSkillScroll.Init(CrystalSkillInfoManager.instance.data.Length, UpdateSkillRow, uiSkillRow.gameObject, -1);
		uiSkillScroll.UpdateItemCallback();
		return base.OpenWindow();
	}

	private void UpdateSkillRow(UIListItem item, int index)
	{
		item.Target.SetActive(true);
		item.Target.name = "uiSkill" + index;
		UIEventListener.Get(item.Target).onClick = OnSkillRowPressed;
	}

	private void OnSkillRowPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendShipSkillLv(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo, uiSkillScroll.listItems.Find(item => item.Target == go).Index);
	}

	protected override void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.CrystalSkill_UP_COMPLETE)
			uiSkillScroll.UpdateItemCallback();
	}
}

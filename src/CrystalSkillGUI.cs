using UnityEngine;

/// <summary>
/// The crystal (leader) skill buttons of the battle: the reservation mark of a skill waiting for
/// the turn, hidden while a crystal skill plays and shown again when it ends.
/// </summary>
public class CrystalSkillGUI : WindowGUI
{
	[SerializeField]
	private GameObject uiSkillButtons;
	[SerializeField]
	private GameObject uiReserveMark;

	/// <summary>
	/// The reserved skill has been cast: its reservation mark goes.
	/// </summary>
	public void CancelReservedCrystalSkill()
	{
		uiReserveMark.SetActive(false);
	}

	public void ExcuteCrystalSkill()
	{
		uiReserveMark.SetActive(false);
		uiSkillButtons.SetActive(false);
	}

	public void EndCrystalSkill()
	{
		uiSkillButtons.SetActive(true);
	}
}

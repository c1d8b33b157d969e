using UnityEngine;

/// <summary>
/// The equipment divert window: the two select slots (the piece given and the piece taken) and the
/// divert button, where the tutorial puts its pointers.
/// </summary>
public class EquipmentDivertGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private Transform _leftSelectTrans;
	[SerializeField] private Transform _rightSelectTrans;
	[SerializeField] private UIButton uiDivertOkButton;
#pragma warning restore 649

	public Transform leftSelectTrans { get { return _leftSelectTrans; } }
	public Transform rightSelectTrans { get { return _rightSelectTrans; } }
	public Transform divertOkButtonTrans { get { return uiDivertOkButton.transform; } }
}

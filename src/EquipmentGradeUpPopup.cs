using UnityEngine;

public class EquipmentGradeUpPopup : WindowGUI
{
}

using UnityEngine;

public class EquipmentMonthlySetGUI : WindowGUI
{
}

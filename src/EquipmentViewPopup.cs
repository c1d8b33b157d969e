using UnityEngine;

public class EquipmentViewPopup : WindowGUI
{
}

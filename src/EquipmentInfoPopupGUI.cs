using UnityEngine;

public class EquipmentInfoPopupGUI : WindowGUI
{
}

using UnityEngine;

public class EquipmentMenuGUI : WindowGUI
{
}

using UnityEngine;

public class EquipmentDivertGUI : WindowGUI
{
}

using UnityEngine;

public class EquipmentDisAssemblyGUI : WindowGUI
{
}

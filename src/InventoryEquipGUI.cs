using UnityEngine;

public class InventoryEquipGUI : WindowGUI
{
}

using UnityEngine;

public class InventoryCreatureGUI : WindowGUI
{
}

using UnityEngine;

public class InventoryUnifiedGUI : WindowGUI
{
}

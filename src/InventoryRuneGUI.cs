using UnityEngine;

public class InventoryRuneGUI : WindowGUI
{
}

using UnityEngine;

public class InventoryCreatureSmallGUI : WindowGUI
{
}

using UnityEngine;

public class InventoryAttackTeamGUI : WindowGUI
{
}

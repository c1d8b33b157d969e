/*
 * An empty window type that adds nothing to WindowGUI.
 */
using UnityEngine;

public class MonthlyDeliveryBuyGUI : WindowGUI
{
}

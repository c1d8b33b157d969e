/*
 * An empty window type with no members beyond what WindowGUI gives.
 */
using UnityEngine;

public class MonthlyDeliveryPopupGUI : WindowGUI
{
}

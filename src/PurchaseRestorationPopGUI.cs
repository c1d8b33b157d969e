/*
 * Adds nothing to WindowGUI, so every member it has comes from the base class.
 */
using UnityEngine;

public class PurchaseRestorationPopGUI : WindowGUI
{
}

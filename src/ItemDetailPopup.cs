/*
 * A WindowGUI subclass that declares no members.
 */
using UnityEngine;

public class ItemDetailPopup : WindowGUI
{
}

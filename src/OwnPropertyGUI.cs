/*
 * Derives from WindowGUI without adding members, so all its behavior comes from WindowGUI.
 */
using UnityEngine;

public class OwnPropertyGUI : WindowGUI
{
}

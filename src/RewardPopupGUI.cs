/*
 * A window type deriving from WindowGUI, adding no members to it.
 */
using UnityEngine;

public class RewardPopupGUI : WindowGUI
{
}

/*
 * A WindowGUI window type that declares no members of its own.
 */
using UnityEngine;

public class RewardIconPopupGUI : WindowGUI
{
}

/*
 * A WindowGUI subclass with no members, so all its behaviour is inherited.
 */
using UnityEngine;

public class DefenseRewardGUI : WindowGUI
{
}

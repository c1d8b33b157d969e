/*
 * A BaseHUDGUI subclass that declares no members of its own.
 */
using UnityEngine;

public class WorldBossHUDGUI : BaseHUDGUI
{
}

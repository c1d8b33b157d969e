using UnityEngine;

public class DungeonResultGUI : WindowGUI
{
}

using UnityEngine;

public class DungeonListMenuGUI : WindowGUI
{
}

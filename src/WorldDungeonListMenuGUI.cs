using UnityEngine;

public class WorldDungeonListMenuGUI : WindowGUI
{
}

using UnityEngine;

public class DailyDungeonPopupGUI : WindowGUI
{
}

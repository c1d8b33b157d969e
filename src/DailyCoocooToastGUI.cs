using UnityEngine;

public class DailyCoocooToastGUI : WindowGUI
{
}

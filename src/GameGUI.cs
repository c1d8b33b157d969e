using UnityEngine;

public class GameGUI : WindowGUI
{
}

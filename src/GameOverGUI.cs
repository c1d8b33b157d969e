using UnityEngine;

public class GameOverGUI : WindowGUI
{
}

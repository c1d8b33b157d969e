using UnityEngine;

public class LordMenuGUI : WindowGUI
{
}

using UnityEngine;

public class LordInfoGUI : WindowGUI
{
}

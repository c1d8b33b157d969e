using UnityEngine;

public class OptionSubTabPage : WindowGUI
{
}

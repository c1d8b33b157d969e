using UnityEngine;

public class SweepPlayStartGUI : WindowGUI
{
}

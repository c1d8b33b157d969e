using UnityEngine;

public class SoulGearGUI : WindowGUI
{
}

using UnityEngine;

public class SoulGearDetailPopup : WindowGUI
{
}

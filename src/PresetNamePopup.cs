using UnityEngine;

public class PresetNamePopup : WindowGUI
{
}

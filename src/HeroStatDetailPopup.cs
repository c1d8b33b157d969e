using UnityEngine;

public class HeroStatDetailPopup : WindowGUI
{
}

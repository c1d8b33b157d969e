using UnityEngine;

public class HeroInfoEquipmentGUI : WindowGUI
{
}

using UnityEngine;

public class SoulGearGradeUpPopup : WindowGUI
{
}

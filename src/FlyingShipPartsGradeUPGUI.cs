using UnityEngine;

public class FlyingShipPartsGradeUPGUI : WindowGUI
{
}

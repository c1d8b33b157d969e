using UnityEngine;

public class CostumeGUI : WindowGUI
{
}

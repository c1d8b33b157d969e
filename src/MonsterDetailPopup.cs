using UnityEngine;

public class MonsterDetailPopup : WindowGUI
{
}

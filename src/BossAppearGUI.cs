using UnityEngine;

public class BossAppearGUI : WindowGUI
{
}

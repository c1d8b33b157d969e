using UnityEngine;

public class HeroInfoLevelUpGUISeason2 : WindowGUI
{
}

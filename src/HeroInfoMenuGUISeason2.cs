using UnityEngine;

public class HeroInfoMenuGUISeason2 : WindowGUI
{
}

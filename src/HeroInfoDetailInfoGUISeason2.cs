using UnityEngine;

public class HeroInfoDetailInfoGUISeason2 : WindowGUI
{
}

using UnityEngine;

public class HeroInfoPotentialUPGUI : WindowGUI
{
}

using UnityEngine;

public class GachaShopGUI : WindowGUI
{
}

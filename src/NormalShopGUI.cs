using UnityEngine;

public class NormalShopGUI : WindowGUI
{
}

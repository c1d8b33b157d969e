using UnityEngine;

public class ShopTopInfoGUI : WindowGUI
{
}

using UnityEngine;

public class ShopEquipPopupJewerly : WindowGUI
{
}

using UnityEngine;

public class ShopNickNamePopup : WindowGUI
{
}

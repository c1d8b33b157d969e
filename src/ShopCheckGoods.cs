/*
 * A WindowGUI subclass declaring no fields or methods of its own.
 */
using UnityEngine;

public class ShopCheckGoods : WindowGUI
{
}

/*
 * Subclass of ItemManager that adds nothing.
 */
using UnityEngine;

public class ItemManager_CN : ItemManager
{
}

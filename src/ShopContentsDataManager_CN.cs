/*
 * Subclass of ShopContentsDataManager that adds no members of its own.
 */
using UnityEngine;

public class ShopContentsDataManager_CN : ShopContentsDataManager
{
}

/*
 * A MonoBehaviour type declaring no members beyond MonoBehaviour's own.
 */
using UnityEngine;

public class ShopEquipPopupBlackListItem : MonoBehaviour
{
}

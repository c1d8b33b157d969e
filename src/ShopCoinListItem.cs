using UnityEngine;

public class ShopCoinListItem : MonoBehaviour
{
}

using UnityEngine;

public class NormalShopListItem : MonoBehaviour
{
}

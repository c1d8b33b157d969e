using UnityEngine;

public class PackageShopPopupButton : MonoBehaviour
{
}

using UnityEngine;

public class ShopPackagePopup : MonoBehaviour
{
}

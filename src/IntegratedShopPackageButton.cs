using UnityEngine;

public class IntegratedShopPackageButton : MonoBehaviour
{
}

using UnityEngine;

public class IntegratedShopBannerItem : MonoBehaviour
{
}

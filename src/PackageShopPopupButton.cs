using UnityEngine;

/// <summary>
/// Lobby button of a package popup; it carries the popup's id for the package shop.
/// </summary>
public class PackageShopPopupButton : MonoBehaviour
{
	[HideInInspector]
	public int packagePopupId;
}

/*
 * A Unity MonoBehaviour component with no members, attachable to a GameObject as is.
 */
using UnityEngine;

public class PackageShopNewSubElement : MonoBehaviour
{
}

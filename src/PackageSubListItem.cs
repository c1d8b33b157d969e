using UnityEngine;

public class PackageSubListItem : MonoBehaviour
{
}

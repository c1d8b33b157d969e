using UnityEngine;

public class PVPMatchingListItem : MonoBehaviour
{
}

using UnityEngine;

public class FriendListItem : MonoBehaviour
{
}

/*
 * A MonoBehaviour that declares nothing beyond its type.
 */
using UnityEngine;

public class GuildLogViewListItem : MonoBehaviour
{
}

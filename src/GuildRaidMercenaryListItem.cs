using UnityEngine;

public class GuildRaidMercenaryListItem : MonoBehaviour
{
}

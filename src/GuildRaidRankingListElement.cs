using UnityEngine;

public class GuildRaidRankingListElement : MonoBehaviour
{
}

using UnityEngine;

public class PVPRankingListItem : MonoBehaviour
{
}

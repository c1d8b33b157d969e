using UnityEngine;

public class DungeonInfinityRankingElement : MonoBehaviour
{
}

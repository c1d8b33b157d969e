using UnityEngine;

public class WorldBossLeaderBoardTrophyItem : MonoBehaviour
{
}

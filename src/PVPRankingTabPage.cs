using UnityEngine;

public class PVPRankingTabPage : MonoBehaviour
{
}

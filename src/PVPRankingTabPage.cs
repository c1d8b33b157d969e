using UnityEngine;

public class PVPRankingTabPage : PVPSubTabPage
{
}

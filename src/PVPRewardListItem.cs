using UnityEngine;

public class PVPRewardListItem : MonoBehaviour
{
}

using UnityEngine;

public class ExpeditionServerReward : MonoBehaviour
{
}

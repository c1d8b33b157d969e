using UnityEngine;

public class RewardIcon : MonoBehaviour
{
}

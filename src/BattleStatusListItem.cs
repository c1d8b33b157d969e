using UnityEngine;

public class BattleStatusListItem : MonoBehaviour
{
}

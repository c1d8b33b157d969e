using UnityEngine;

public class AchievementListItem : MonoBehaviour
{
}

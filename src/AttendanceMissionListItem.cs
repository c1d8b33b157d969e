using UnityEngine;

public class AttendanceMissionListItem : MonoBehaviour
{
}

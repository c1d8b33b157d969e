using UnityEngine;

public class ExpeditionOrganizerListItem : MonoBehaviour
{
}

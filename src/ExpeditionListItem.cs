using UnityEngine;

public class ExpeditionListItem : MonoBehaviour
{
}

using UnityEngine;

public class UIListItem : MonoBehaviour
{
}

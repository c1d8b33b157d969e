using UnityEngine;

public class PresetListItem : MonoBehaviour
{
}

using UnityEngine;

public class DungeonRegionGUI : MonoBehaviour
{
}

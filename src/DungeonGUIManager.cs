using UnityEngine;

public class DungeonGUIManager : MonoBehaviour
{
}

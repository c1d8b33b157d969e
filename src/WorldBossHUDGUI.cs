using UnityEngine;

public class WorldBossHUDGUI : MonoBehaviour
{
}

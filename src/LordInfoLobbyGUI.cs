using UnityEngine;

public class LordInfoLobbyGUI : MonoBehaviour
{
}

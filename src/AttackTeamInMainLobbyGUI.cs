using UnityEngine;

public class AttackTeamInMainLobbyGUI : MonoBehaviour
{
}

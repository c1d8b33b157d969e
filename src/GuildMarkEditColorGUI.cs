using UnityEngine;

public class GuildMarkEditColorGUI : MonoBehaviour
{
}

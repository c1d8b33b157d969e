using UnityEngine;

public class GuildMarkBorderColorGUI : MonoBehaviour
{
}

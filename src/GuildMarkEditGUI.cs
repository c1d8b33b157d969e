using UnityEngine;

public class GuildMarkEditGUI : MonoBehaviour
{
}

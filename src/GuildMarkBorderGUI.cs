using UnityEngine;

public class GuildMarkBorderGUI : MonoBehaviour
{
}

using UnityEngine;

public class PVPMyInfoGUI : MonoBehaviour
{
}

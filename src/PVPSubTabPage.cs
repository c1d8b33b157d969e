using UnityEngine;

public class PVPSubTabPage : MonoBehaviour
{
}

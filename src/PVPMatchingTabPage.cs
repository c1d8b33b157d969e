using UnityEngine;

public class PVPMatchingTabPage : MonoBehaviour
{
}

using UnityEngine;

public class AutoGridBoxGUI : MonoBehaviour
{
}

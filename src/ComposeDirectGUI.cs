using UnityEngine;

public class ComposeDirectGUI : MonoBehaviour
{
}

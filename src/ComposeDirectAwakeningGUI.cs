using UnityEngine;

public class ComposeDirectAwakeningGUI : MonoBehaviour
{
}

using UnityEngine;

public class ComposeDirectLimitBreakGUI : MonoBehaviour
{
}

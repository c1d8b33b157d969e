using UnityEngine;

public class ComposeDirectRebirthGUI : MonoBehaviour
{
}

using UnityEngine;

public class OptionServerPopupGUI : MonoBehaviour
{
}

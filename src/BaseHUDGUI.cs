using UnityEngine;

public class BaseHUDGUI : MonoBehaviour
{
}

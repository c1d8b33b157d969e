using UnityEngine;

public class LordInfoMasteryGUI : MonoBehaviour
{
}

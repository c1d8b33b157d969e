using UnityEngine;

public class GradesGroupGUI : MonoBehaviour
{
}

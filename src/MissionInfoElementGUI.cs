using UnityEngine;

public class MissionInfoElementGUI : MonoBehaviour
{
}

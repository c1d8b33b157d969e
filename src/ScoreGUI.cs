using UnityEngine;

public class ScoreGUI : MonoBehaviour
{
}

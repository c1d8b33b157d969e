using UnityEngine;

public class TutorialKeepProcessButton : MonoBehaviour
{
}

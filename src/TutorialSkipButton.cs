using UnityEngine;

public class TutorialSkipButton : MonoBehaviour
{
}

using UnityEngine;

public class TutorialFadeView : MonoBehaviour
{
}

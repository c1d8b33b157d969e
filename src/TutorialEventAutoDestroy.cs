using UnityEngine;

public class TutorialEventAutoDestroy : MonoBehaviour
{
}

using UnityEngine;

public class MovieClipSkipButton : MonoBehaviour
{
}

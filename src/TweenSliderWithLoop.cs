using UnityEngine;

public class TweenSliderWithLoop : MonoBehaviour
{
}

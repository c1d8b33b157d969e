using UnityEngine;

public class TweenSliderWithPercentLabel : MonoBehaviour
{
}

using UnityEngine;

public class TweenSlider : MonoBehaviour
{
}

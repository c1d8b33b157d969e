using UnityEngine;

public class TweenCount : MonoBehaviour
{
}

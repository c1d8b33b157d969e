using UnityEngine;

public class TweenHelper : MonoBehaviour
{
}

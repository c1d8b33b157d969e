using UnityEngine;

public class DirectionBase : MonoBehaviour
{
}

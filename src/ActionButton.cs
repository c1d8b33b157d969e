using UnityEngine;

public class ActionButton : MonoBehaviour
{
}

using UnityEngine;

public class PopupScaleTween : MonoBehaviour
{
}

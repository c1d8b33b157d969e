using UnityEngine;

public class SpriteButton : MonoBehaviour
{
}

using UnityEngine;

public class PageDragEvent : MonoBehaviour
{
}

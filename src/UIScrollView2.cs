using UnityEngine;

public class UIScrollView2 : MonoBehaviour
{
}

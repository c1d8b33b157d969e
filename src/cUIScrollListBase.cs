using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Base of the elements that a UIScrollView2 makes from its prefab for each row.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
}

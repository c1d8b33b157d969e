// Stand-in for NGUI's UIRoot: marks the top of a UI tree (written from the game's calls).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

// Stand-in for NGUI's UIButtonMessage: the base the game's PrefabAnimationPlay derives from; the game sets
// none of its message fields (written from the game's calls).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
}

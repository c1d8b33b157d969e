// Stand-in for NGUI's UIFont: a font prefab that the game keeps a reference to; glyphs are the
// renderer's (written from the game's calls).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

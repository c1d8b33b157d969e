// Stand-in for NGUI's UIAtlas: the sheet that sprites name their art in. The game only hands atlases
// to sprites; the art itself is the renderer's (written from the game's calls).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

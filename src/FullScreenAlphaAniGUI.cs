using UnityEngine;

public class FullScreenAlphaAniGUI : MonoBehaviour
{
}

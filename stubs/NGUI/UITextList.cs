// Stand-in for NGUI's UITextList: a scrolling list of text lines shown in one label
// (written from the game's calls).
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
}

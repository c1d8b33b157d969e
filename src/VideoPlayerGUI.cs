using UnityEngine;

public class VideoPlayerGUI : WindowGUI
{
}

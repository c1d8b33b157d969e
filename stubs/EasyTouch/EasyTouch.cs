// Stand-in for EasyTouch: the gesture events the game subscribes to (no touch screen raises them
// here) and the touch count (written from the game's calls).

public class EasyTouch
{
	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart;
	public static event GestureHandler On_TouchUp;
	public static event GestureHandler On_SimpleTap;
	public static event GestureHandler On_LongTapStart;
	public static event GestureHandler On_Swipe;
	public static event GestureHandler On_TouchStart2Fingers;
	public static event GestureHandler On_PinchIn;
	public static event GestureHandler On_PinchOut;
	public static event GestureHandler On_PinchEnd;

	const float LongTapTime = 1f;
	static readonly bool[] fingerDown = new bool[2];

	public static float GetlongTapTime()
	{
		return LongTapTime;
	}

	public static int GetTouchCount()
	{
		int count = 0;
		foreach (bool down in fingerDown)
		{
			if (down)
			{
				++count;
			}
		}
		return count;
	}

	/// <summary>
	/// Forgets the finger, so it counts as lifted.
	/// </summary>
	public static void ResetTouch(int fingerIndex)
	{
		fingerDown[fingerIndex] = false;
	}
}

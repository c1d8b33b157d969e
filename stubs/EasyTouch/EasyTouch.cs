// Stand-in for EasyTouch: the gesture events the game subscribes to, raised by the host's input
// through Tap, LongTap, Swipe and Pinch in the order EasyTouch reports them (written from the
// game's calls).
using UnityEngine;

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

	/// <summary>
	/// One finger down and up at the same place, quicker than the long-tap time; the tap is
	/// reported after the touch-up.
	/// </summary>
	public static void Tap(Vector2 position)
	{
		Gesture gesture = Touch(position);
		Lift(gesture);
		Raise(On_SimpleTap, gesture);
	}

	/// <summary>
	/// One finger held at a place for the long-tap time, then lifted.
	/// </summary>
	public static void LongTap(Vector2 position)
	{
		Gesture gesture = Touch(position);
		Raise(On_LongTapStart, gesture);
		Lift(gesture);
	}

	/// <summary>
	/// One finger dragged from one place to another, then lifted.
	/// </summary>
	public static void Swipe(Vector2 from, Vector2 to)
	{
		Gesture gesture = Touch(from);
		gesture.position = to;
		gesture.deltaPosition = to - from;
		Raise(On_Swipe, gesture);
		Lift(gesture);
	}

	/// <summary>
	/// Two fingers around a centre moving apart (amount above zero) or together (below zero).
	/// </summary>
	public static void Pinch(Vector2 center, float amount)
	{
		Gesture gesture = new Gesture();
		gesture.position = center;
		gesture.startPosition = center;
		fingerDown[0] = true;
		fingerDown[1] = true;
		Raise(On_TouchStart2Fingers, gesture);
		gesture.deltaPinch = Mathf.Abs(amount);
		Raise(amount < 0f ? On_PinchIn : On_PinchOut, gesture);
		gesture.deltaPinch = 0f;
		Raise(On_PinchEnd, gesture);
		Lift(gesture);
	}

	static Gesture Touch(Vector2 position)
	{
		Gesture gesture = new Gesture();
		gesture.position = position;
		gesture.startPosition = position;
		fingerDown[0] = true;
		Raise(On_TouchStart, gesture);
		return gesture;
	}

	static void Lift(Gesture gesture)
	{
		fingerDown[0] = false;
		fingerDown[1] = false;
		Raise(On_TouchUp, gesture);
	}

	static void Raise(GestureHandler handler, Gesture gesture)
	{
		if (handler != null)
		{
			handler(gesture);
		}
	}
}

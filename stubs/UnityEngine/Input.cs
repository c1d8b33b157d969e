// Stand-in for UnityEngine's Input: keys, mouse buttons and touches as the host feeds them (SetKey, SetMouseButton,
// touchCount); a press or release reads as "Down"/"Up" during the one frame after it was fed (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private class ButtonState
		{
			public bool held;
			public float changedAt = -1f;
		}

		private static readonly Dictionary<KeyCode, ButtonState> keys = new Dictionary<KeyCode, ButtonState>();
		private static readonly Dictionary<int, ButtonState> mouseButtons = new Dictionary<int, ButtonState>();

		/// <summary>Touches on the screen; the host sets it.</summary>
		public static int touchCount { get; set; }

		/// <summary>Host: presses (true) or releases (false) a key.</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			Set(keys, key, held);
		}

		/// <summary>Host: presses (true) or releases (false) mouse button 0 (left), 1 (right) or 2 (middle).</summary>
		public static void SetMouseButton(int button, bool held)
		{
			Set(mouseButtons, button, held);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return IsEdge(keys, key, true);
		}

		public static bool GetMouseButton(int button)
		{
			ButtonState state;
			return mouseButtons.TryGetValue(button, out state) && state.held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return IsEdge(mouseButtons, button, true);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return IsEdge(mouseButtons, button, false);
		}

		private static void Set<T>(Dictionary<T, ButtonState> states, T id, bool held)
		{
			ButtonState state;
			if (!states.TryGetValue(id, out state))
			{
				state = new ButtonState();
				states[id] = state;
			}
			if (state.held != held)
			{
				state.held = held;
				state.changedAt = Time.realtimeSinceStartup;
			}
		}

		/// <summary>Fed between frames, a change shows in the one frame that runs next (real time steps one frame time a frame).</summary>
		private static bool IsNextFrame(float changedAt)
		{
			float now = Time.realtimeSinceStartup;
			return now > changedAt && now <= changedAt + Engine.FrameTime * 1.5f;
		}

		private static bool IsEdge<T>(Dictionary<T, ButtonState> states, T id, bool held)
		{
			ButtonState state;
			return states.TryGetValue(id, out state) && state.held == held && IsNextFrame(state.changedAt);
		}
	}
}

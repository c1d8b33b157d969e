// Stand-in for UnityEngine's Input: keys, mouse buttons and touches (touchCount, as the host sets it); no key or
// button is fed here, so none reads as held, "Down" or "Up" (written from the game's calls).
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

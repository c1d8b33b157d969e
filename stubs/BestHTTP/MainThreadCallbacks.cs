// Stand-in for the HTTP library's hidden per-frame object: runs on the main thread the callbacks that network threads queue.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
	/// <summary>
	/// Made on the first connection as a hidden object that survives scene loads; each frame it runs,
	/// in the order they came, the callbacks that the network threads queued, so the game's handlers
	/// run on the main thread as the engine expects.
	/// </summary>
	internal sealed class MainThreadCallbacks : MonoBehaviour
	{
		static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		static MainThreadCallbacks instance;

		/// <summary>
		/// Makes the hidden object if there is none; called on the main thread.
		/// </summary>
		internal static void CheckInstance()
		{
			if (instance != null)
				return;

			GameObject holder = new GameObject("BestHTTP Main Thread Callbacks");
			instance = holder.AddComponent<MainThreadCallbacks>();
			DontDestroyOnLoad(holder);
		}

		/// <summary>
		/// Queues a callback from any thread; it runs in the next frame's Update.
		/// </summary>
		internal static void Enqueue(Action callback)
		{
			queue.Enqueue(callback);
		}

		void Update()
		{
			Action callback;
			while (queue.TryDequeue(out callback))
				callback();
		}
	}
}

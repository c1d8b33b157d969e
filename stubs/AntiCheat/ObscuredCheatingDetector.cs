// Stand-in for the anti-cheat kit's ObscuredCheatingDetector: reports a tampered obscured value once (written from the obscured types' calls).
using System;

namespace CodeStage.AntiCheat.Detectors
{
	/// <summary>
	/// While it runs, the obscured types keep a plain copy of each value they set and call
	/// OnCheatingDetected when a decrypted value differs from it. The callback fires once; detection
	/// then stops.
	/// </summary>
	public class ObscuredCheatingDetector
	{
		static ObscuredCheatingDetector instance;

		Action detectionCallback;

		public static bool IsRunning
		{
			get { return instance != null; }
		}

		public static ObscuredCheatingDetector Instance
		{
			get { return instance; }
		}

		public static void StartDetection(Action callback)
		{
			instance = new ObscuredCheatingDetector();
			instance.detectionCallback = callback;
		}

		internal void OnCheatingDetected()
		{
			if (instance == this)
				instance = null;

			if (detectionCallback != null)
				detectionCallback();
		}
	}
}

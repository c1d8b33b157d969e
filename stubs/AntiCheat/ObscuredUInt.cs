// Stand-in for the anti-cheat kit's ObscuredUInt: a uint kept xor a crypto key (written from ObscuredInt's cast to it, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a uint xor a crypto key. ObscuredInt casts its int to it, so the cast takes an int and
	/// keeps its bits, as (uint) does. While the cheating detector runs, a plain copy (the fake value)
	/// is kept beside it; a decrypted value that differs from it reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredUInt
	{
		const uint CryptoKey = 240513U;

		[SerializeField] uint hiddenValue;
		[SerializeField] uint fakeValue;
		[SerializeField] bool inited;

		ObscuredUInt(uint value)
		{
			hiddenValue = value ^ CryptoKey;
			fakeValue = ObscuredCheatingDetector.IsRunning ? value : 0U;
			inited = true;
		}

		uint InternalDecrypt()
		{
			if (!inited)
			{
				hiddenValue = CryptoKey;
				fakeValue = 0U;
				inited = true;
			}

			uint decryptedValue = hiddenValue ^ CryptoKey;

			if (ObscuredCheatingDetector.IsRunning && fakeValue != 0U && decryptedValue != fakeValue)
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public static explicit operator ObscuredUInt(int value)
		{
			return new ObscuredUInt(unchecked((uint)value));
		}

		public static implicit operator uint(ObscuredUInt value)
		{
			return value.InternalDecrypt();
		}
	}
}

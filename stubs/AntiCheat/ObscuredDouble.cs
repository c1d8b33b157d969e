// Stand-in for the anti-cheat kit's ObscuredDouble: a double kept as its bits xor a crypto key (written from ObscuredInt's conversion to it, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a double as its IEEE bits xor a crypto key; ObscuredInt converts to it. While the
	/// cheating detector runs, a plain copy (the fake value) is kept beside it; a decrypted value
	/// that differs from it reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredDouble
	{
		const long CryptoKey = 210987L;

		[SerializeField] long hiddenValue;
		[SerializeField] double fakeValue;
		[SerializeField] bool inited;

		ObscuredDouble(double value)
		{
			hiddenValue = System.BitConverter.DoubleToInt64Bits(value) ^ CryptoKey;
			fakeValue = ObscuredCheatingDetector.IsRunning ? value : 0d;
			inited = true;
		}

		double InternalDecrypt()
		{
			if (!inited)
			{
				hiddenValue = System.BitConverter.DoubleToInt64Bits(0d) ^ CryptoKey;
				fakeValue = 0d;
				inited = true;
			}

			double decryptedValue = System.BitConverter.Int64BitsToDouble(hiddenValue ^ CryptoKey);

			if (ObscuredCheatingDetector.IsRunning && fakeValue != 0d && !decryptedValue.Equals(fakeValue))
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public static implicit operator ObscuredDouble(double value)
		{
			return new ObscuredDouble(value);
		}

		public static implicit operator double(ObscuredDouble value)
		{
			return value.InternalDecrypt();
		}
	}
}

// Stand-in for the anti-cheat kit's ObscuredLong: a long kept xor a crypto key (written from the game's calls, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a long xor a crypto key. While the cheating detector runs, a plain copy (the fake value)
	/// is kept beside it; a decrypted value that differs from it reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredLong : System.IEquatable<ObscuredLong>
	{
		const long CryptoKey = 444442L;

		[SerializeField] long hiddenValue;
		[SerializeField] long fakeValue;
		[SerializeField] bool inited;

		ObscuredLong(long value)
		{
			hiddenValue = value ^ CryptoKey;
			fakeValue = ObscuredCheatingDetector.IsRunning ? value : 0L;
			inited = true;
		}

		long InternalDecrypt()
		{
			if (!inited)
			{
				hiddenValue = CryptoKey;
				fakeValue = 0L;
				inited = true;
			}

			long decryptedValue = hiddenValue ^ CryptoKey;

			if (ObscuredCheatingDetector.IsRunning && fakeValue != 0L && decryptedValue != fakeValue)
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredLong))
				return false;

			return Equals((ObscuredLong)obj);
		}

		public bool Equals(ObscuredLong obj)
		{
			return InternalDecrypt() == obj.InternalDecrypt();
		}

		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}

		public static implicit operator ObscuredLong(long value)
		{
			return new ObscuredLong(value);
		}

		public static implicit operator long(ObscuredLong value)
		{
			return value.InternalDecrypt();
		}
	}
}

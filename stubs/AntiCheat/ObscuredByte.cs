// Stand-in for the anti-cheat kit's ObscuredByte: a byte kept xor a crypto key (written from the game's calls, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a byte xor a crypto key. While the cheating detector runs, a plain copy (the fake value)
	/// is kept beside it; a decrypted value that differs from it reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredByte : System.IEquatable<ObscuredByte>
	{
		static byte cryptoKey = 244;

		[SerializeField] byte currentCryptoKey;
		[SerializeField] byte hiddenValue;
		[SerializeField] byte fakeValue;
		[SerializeField] bool inited;

		ObscuredByte(byte value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (byte)(value ^ cryptoKey);
			fakeValue = ObscuredCheatingDetector.IsRunning ? value : (byte)0;
			inited = true;
		}

		/// <summary>
		/// Sets the key for values made from now on; values already made keep their own key.
		/// A key of 0 restores the default key.
		/// </summary>
		public static void SetNewCryptoKey(byte newKey)
		{
			cryptoKey = newKey;
			if (cryptoKey == 0)
				cryptoKey = 244;
		}

		byte InternalDecrypt()
		{
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = cryptoKey;
				fakeValue = 0;
				inited = true;
			}

			byte decryptedValue = (byte)(hiddenValue ^ currentCryptoKey);

			if (ObscuredCheatingDetector.IsRunning && fakeValue != 0 && decryptedValue != fakeValue)
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredByte))
				return false;

			return Equals((ObscuredByte)obj);
		}

		public bool Equals(ObscuredByte obj)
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

		public static implicit operator ObscuredByte(byte value)
		{
			return new ObscuredByte(value);
		}

		public static implicit operator byte(ObscuredByte value)
		{
			return value.InternalDecrypt();
		}

		public static ObscuredByte operator ++(ObscuredByte input)
		{
			return new ObscuredByte((byte)(input.InternalDecrypt() + 1));
		}

		public static ObscuredByte operator --(ObscuredByte input)
		{
			return new ObscuredByte((byte)(input.InternalDecrypt() - 1));
		}
	}
}

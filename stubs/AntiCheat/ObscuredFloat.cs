// Stand-in for the anti-cheat kit's ObscuredFloat: a float kept as its bits xor a crypto key (written from the game's calls, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a float as its IEEE bits xor a crypto key, so the plain value is never held in memory.
	/// While the cheating detector runs, a plain copy (the fake value) is kept beside it; a decrypted
	/// value that differs from it reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredFloat : System.IEquatable<ObscuredFloat>
	{
		static int cryptoKey = 230887;

		[SerializeField] int currentCryptoKey;
		[SerializeField] int hiddenValue;
		[SerializeField] float fakeValue;
		[SerializeField] bool inited;

		ObscuredFloat(float value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = Encrypt(value, cryptoKey);
			fakeValue = ObscuredCheatingDetector.IsRunning ? value : 0f;
			inited = true;
		}

		/// <summary>
		/// Sets the key for values made from now on; values already made keep their own key.
		/// A key of 0 restores the default key.
		/// </summary>
		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
			if (cryptoKey == 0)
				cryptoKey = 230887;
		}

		static int Encrypt(float value, int key)
		{
			return System.BitConverter.SingleToInt32Bits(value) ^ key;
		}

		static float Decrypt(int value, int key)
		{
			return System.BitConverter.Int32BitsToSingle(value ^ key);
		}

		float InternalDecrypt()
		{
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = Encrypt(0f, cryptoKey);
				fakeValue = 0f;
				inited = true;
			}

			float decryptedValue = Decrypt(hiddenValue, currentCryptoKey);

			if (ObscuredCheatingDetector.IsRunning && fakeValue != 0f && !decryptedValue.Equals(fakeValue))
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredFloat))
				return false;

			return Equals((ObscuredFloat)obj);
		}

		public bool Equals(ObscuredFloat obj)
		{
			return InternalDecrypt().Equals(obj.InternalDecrypt());
		}

		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.InternalDecrypt();
		}
	}
}

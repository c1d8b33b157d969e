// Stand-in for the anti-cheat kit's ObscuredBool: a bool kept as a marker number xor a crypto key (written from the game's calls, modelled on ObscuredInt).
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a bool as one of two marker numbers xor a crypto key. While the cheating detector runs,
	/// a plain copy (the fake value) is kept beside it; a decrypted value that differs from it
	/// reports cheating.
	/// </summary>
	[System.Serializable]
	public struct ObscuredBool : System.IEquatable<ObscuredBool>
	{
		const int TrueMark = 213;
		const int FalseMark = 181;

		static int cryptoKey = 215;

		[SerializeField] int currentCryptoKey;
		[SerializeField] int hiddenValue;
		[SerializeField] bool fakeValue;
		[SerializeField] bool fakeValueSet;
		[SerializeField] bool inited;

		ObscuredBool(bool value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (value ? TrueMark : FalseMark) ^ cryptoKey;
			fakeValueSet = ObscuredCheatingDetector.IsRunning;
			fakeValue = fakeValueSet && value;
			inited = true;
		}

		bool InternalDecrypt()
		{
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = FalseMark ^ cryptoKey;
				fakeValue = false;
				fakeValueSet = false;
				inited = true;
			}

			bool decryptedValue = (hiddenValue ^ currentCryptoKey) == TrueMark;

			if (ObscuredCheatingDetector.IsRunning && fakeValueSet && decryptedValue != fakeValue)
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredBool))
				return false;

			return Equals((ObscuredBool)obj);
		}

		public bool Equals(ObscuredBool obj)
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

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.InternalDecrypt();
		}
	}
}

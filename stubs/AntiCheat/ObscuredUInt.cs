// Stand-in for the anti-cheat kit's ObscuredUInt: a uint kept xor a crypto key (written from ObscuredInt's cast to it).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a uint xor a crypto key. ObscuredInt casts its int to it, so the cast takes an int and
	/// keeps its bits, as (uint) does.
	/// </summary>
	[System.Serializable]
	public struct ObscuredUInt
	{
		const uint CryptoKey = 240513U;

		[SerializeField] uint hiddenValue;

		public static explicit operator ObscuredUInt(int value)
		{
			ObscuredUInt obscured = new ObscuredUInt();
			obscured.hiddenValue = unchecked((uint)value) ^ CryptoKey;
			return obscured;
		}

		public static implicit operator uint(ObscuredUInt value)
		{
			return value.hiddenValue ^ CryptoKey;
		}
	}
}

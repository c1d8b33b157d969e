// Stand-in for the anti-cheat kit's ObscuredDouble: a double kept as its bits xor a crypto key (written from ObscuredInt's conversion to it).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Keeps a double as its IEEE bits xor a crypto key; ObscuredInt converts to it.
	/// </summary>
	[System.Serializable]
	public struct ObscuredDouble
	{
		const long CryptoKey = 210987L;

		[SerializeField] long hiddenValue;

		public static implicit operator ObscuredDouble(double value)
		{
			ObscuredDouble obscured = new ObscuredDouble();
			obscured.hiddenValue = System.BitConverter.DoubleToInt64Bits(value) ^ CryptoKey;
			return obscured;
		}

		public static implicit operator double(ObscuredDouble value)
		{
			return System.BitConverter.Int64BitsToDouble(value.hiddenValue ^ CryptoKey);
		}
	}
}

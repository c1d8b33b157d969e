// Plain stand-in of the game's server: the WELL512a generator the infinity dungeon's result key is drawn with (the client's Well512, on the server's side).
namespace GameServer
{
	/// <summary>
	/// WELL512a (Panneton, L'Ecuyer and Matsumoto): the same seed gives the same numbers as the client's.
	/// </summary>
	public class Well512
	{
		readonly uint[] state = new uint[16];
		uint index;

		public Well512(int seed)
		{
			uint value = (uint)seed;
			for (int i = 0; i < state.Length; ++i)
			{
				value = 1812433253u * (value ^ (value >> 30)) + (uint)i + 1u;
				state[i] = value;
			}
		}

		public uint Next()
		{
			uint a = state[index];
			uint c = state[(index + 13) & 15];
			uint b = a ^ c ^ (a << 16) ^ (c << 15);
			c = state[(index + 9) & 15];
			c ^= c >> 11;
			a = state[index] = b ^ c;
			uint d = a ^ ((a << 5) & 0xDA442D24u);
			index = (index + 15) & 15;
			a = state[index];
			state[index] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
			return state[index];
		}

		/// <summary>
		/// A number from minValue up to but not including maxValue; minValue when the range is empty.
		/// </summary>
		public long Next(int minValue, int maxValue)
		{
			long range = (long)maxValue - minValue;
			if (range <= 0)
				return minValue;
			return minValue + Next() % range;
		}
	}
}

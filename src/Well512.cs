/// <summary>
/// WELL512a pseudo-random generator (Panneton, L'Ecuyer and Matsumoto): the same seed always
/// gives the same sequence.
/// </summary>
public class Well512
{
	private readonly uint[] state = new uint[16];
	private uint index;

	/// <summary>
	/// The 16 words of state are spread from the seed by a multiplicative step, so no seed leaves
	/// the state all zero.
	/// </summary>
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

// Stand-in for UnityEngine's MaterialPropertyBlock: shader values set for one renderer over its materials
// (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		internal MaterialPropertyBlock Copy()
		{
			MaterialPropertyBlock copy = new MaterialPropertyBlock();
			foreach (KeyValuePair<string, float> pair in floats)
				copy.floats[pair.Key] = pair.Value;
			return copy;
		}
	}
}

// Stand-in for UnityEngine's LayerMask: a bit set of layers, and the layer names. Unity's built-in layers keep their
// numbers; the project's own layer names get the user layers 8..31 in the order they are first asked for
// (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		private const int LayerCount = 32;
		private static int nextUserLayer = 8;

		private int mask;

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int mask)
		{
			LayerMask layerMask = new LayerMask();
			layerMask.mask = mask;
			return layerMask;
		}

		/// <summary>The layer of that name; -1 for an empty name or when all 32 layers are taken.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int layer;
			if (layers.TryGetValue(layerName, out layer))
				return layer;
			if (nextUserLayer >= LayerCount)
				return -1;
			layers[layerName] = nextUserLayer;
			return nextUserLayer++;
		}
	}
}

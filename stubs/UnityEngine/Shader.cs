// Stand-in for UnityEngine's Shader: a shader known by name; with no GPU there is no program behind it
// (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>The one shader of that name (made on first use, as every shader is present); null for no name.</summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}
}

// Stand-in for UnityEngine's Material: a shader and the property values it draws with. Nothing is drawn; every
// value keeps what was set, and a material "has" a property once a value of that name is set on it (by the game
// or by its data) (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private const string MainColor = "_Color";
		private const string MainTexture = "_MainTex";
		/// <summary>Unity's "Geometry" queue, where a shader without its own puts a material.</summary>
		private const int GeometryQueue = 2000;

		[SerializeField] private Shader m_Shader;
		[SerializeField] private int m_RenderQueue = -1;
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		private Material()
		{
		}

		/// <summary>A copy of the source's shader, queue and values.</summary>
		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader;
			m_RenderQueue = source.m_RenderQueue;
			foreach (KeyValuePair<string, object> pair in source.properties)
				properties[pair.Key] = pair.Value;
		}

		public Shader shader
		{
			get { return m_Shader; }
			set { m_Shader = value; }
		}

		/// <summary>The queue set on the material, else the shader's (Geometry).</summary>
		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : GeometryQueue; }
			set { m_RenderQueue = value; }
		}

		public Color color
		{
			get { return GetColor(MainColor); }
			set { SetColor(MainColor, value); }
		}

		public Texture mainTexture
		{
			get { return Get<Texture>(MainTexture); }
			set { properties[MainTexture] = value; }
		}

		public bool HasProperty(string propertyName)
		{
			return properties.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public void SetColor(string propertyName, Color value)
		{
			properties[propertyName] = value;
		}

		private Color GetColor(string propertyName)
		{
			return Get<Color>(propertyName);
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			properties[propertyName] = value;
		}

		private T Get<T>(string propertyName)
		{
			object value;
			return properties.TryGetValue(propertyName, out value) && value is T ? (T)value : default(T);
		}
	}
}

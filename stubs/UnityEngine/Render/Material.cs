// Stand-in of the Unity engine: UnityEngine.Material and Shader (plain holders, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		internal Shader() { }

		// There are no shader files: any name gives one holder of that name.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		// The renderer whose own copy this is (see Renderer.material).
		internal Renderer m_Owner;

		public Shader shader { get; set; }

		// For blank placeholders (Resources.Load): the art is absent.
		internal Material() : this(Shader.Find("Standard")) { }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors) m_Colors[pair.Key] = pair.Value;
		}

		// The main color is "_Color"; a material that never set it is white.
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color color) { m_Colors[name] = color; }

		public Color GetColor(string name)
		{
			Color c;
			if (m_Colors.TryGetValue(name, out c)) return c;
			return name == "_Color" ? Color.white : Color.clear;
		}
	}
}

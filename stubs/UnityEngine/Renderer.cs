// Stand-in for the engine's Renderer, Material and Shader (UnityEngine): nothing is drawn; a
// renderer keeps its material, and a material its shader's name and render queue.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
		}
	}

	public class Renderer : Component
	{
		Material current;
		bool own;

		/// <summary>
		/// The renderer's own material: read first, it is a copy of the shared one (a blank one when
		/// the art's material is not here), so changing it changes no other renderer.
		/// </summary>
		public Material material
		{
			get
			{
				if (!own)
				{
					current = current == null ? new Material(Shader.Find("")) : new Material(current) { name = current.name + " (Instance)" };
					own = true;
				}
				return current;
			}
			set
			{
				current = value;
				own = true;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				return current;
			}
			set
			{
				current = value;
				own = false;
			}
		}

		internal override string Shows()
		{
			return current == null || string.IsNullOrEmpty(current.name) ? null : "material " + current.name;
		}
	}
}

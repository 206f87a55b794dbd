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
	}

	public class Renderer : Component
	{
		public Material material { get; set; }

		internal override string Shows()
		{
			return material == null ? null : "material " + material.name;
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer (plain holders, nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;

		// Kept only: nothing is drawn either way.
		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		// As in Unity, reading this gives the renderer its own copy of the material the first time, so
		// changing it leaves other users of the shared material alone. The scenes' art is absent, so a
		// renderer without a material gets a blank one.
		public Material material
		{
			get
			{
				if (m_Material == null) m_Material = new Material { name = "Default-Material" };
				if (m_Material.m_Owner != this)
				{
					Material copy = new Material(m_Material);
					copy.name = m_Material.name + " (Instance)";
					copy.m_Owner = this;
					m_Material = copy;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		internal virtual Mesh BoundsMesh() { return null; }

		// The world-space box around the mesh (its bounds through the transform), or a point at the
		// transform's position when there is no mesh.
		public Bounds bounds
		{
			get
			{
				Mesh mesh = BoundsMesh();
				if (mesh == null) return new Bounds(transform.position, Vector3.zero);
				Bounds local = mesh.bounds;
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
					world.Encapsulate(transform.TransformPoint(corner));
				}
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override Mesh BoundsMesh()
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			return filter == null ? null : filter.sharedMesh;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];

		public Mesh sharedMesh { get; set; }

		internal override Mesh BoundsMesh() { return sharedMesh; }
	}
}

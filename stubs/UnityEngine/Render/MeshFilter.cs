// Stand-in of the Unity engine: UnityEngine.MeshFilter (holds the mesh a renderer would draw).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		// Which filter each mesh copy was made for, so a copied GameObject makes its own copy too.
		static readonly ConditionalWeakTable<Mesh, MeshFilter> s_Owners = new ConditionalWeakTable<Mesh, MeshFilter>();

		public Mesh sharedMesh { get; set; }

		// As in Unity: the first read gives this filter its own copy of the shared mesh (a new empty
		// mesh when there is none), so editing it leaves other users of the mesh alone.
		public Mesh mesh
		{
			get
			{
				MeshFilter owner;
				if (sharedMesh != null && s_Owners.TryGetValue(sharedMesh, out owner) && owner == this) return sharedMesh;
				Mesh copy = sharedMesh == null ? new Mesh() : Copy(sharedMesh);
				s_Owners.AddOrUpdate(copy, this);
				sharedMesh = copy;
				return copy;
			}
			set { sharedMesh = value; }
		}

		static Mesh Copy(Mesh source)
		{
			Mesh copy = new Mesh();
			copy.name = source.name + " Instance";
			copy.vertices = source.vertices;
			copy.normals = source.normals;
			copy.tangents = source.tangents;
			copy.uv = source.uv;
			copy.uv2 = source.uv2;
			copy.colors = source.colors;
			copy.boneWeights = source.boneWeights;
			copy.bindposes = source.bindposes;
			copy.subMeshCount = source.subMeshCount;
			for (int i = 0; i < source.subMeshCount; i++) copy.SetTriangles(source.GetTriangles(i), i);
			copy.bounds = source.bounds;
			return copy;
		}
	}
}

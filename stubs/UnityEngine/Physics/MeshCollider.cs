// Stand-in of the Unity engine: UnityEngine.MeshCollider (its mesh's triangles in world space; plain physics, not the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		Mesh m_SharedMesh;
		bool m_Convex;
		// The mesh's triangles, taken at the first query after the mesh is set (Unity bakes them when it is
		// set), and again when its vertex count or bounds have changed since.
		Mesh m_BakedMesh;
		Bounds m_BakedBounds;
		TriangleGrid m_Grid;
		static readonly List<int> s_Found = new List<int>();

		public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; m_BakedMesh = null; Physics.Changed(this); } }
		// Kept; the triangles are used either way.
		public bool convex { get { return m_Convex; } set { m_Convex = value; } }

		bool Bake()
		{
			if (m_SharedMesh == null)
				return false;
			if (m_BakedMesh != m_SharedMesh || m_SharedMesh.vertexCount != m_Grid.vertices.Length || m_SharedMesh.bounds != m_BakedBounds)
			{
				m_BakedMesh = m_SharedMesh;
				m_BakedBounds = m_SharedMesh.bounds;
				m_Grid = new TriangleGrid(m_SharedMesh.vertices, m_SharedMesh.triangles);
			}
			return true;
		}

		internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			if (m_SharedMesh == null)
			{
				min = max = transform.position;
				return;
			}
			Bounds b = m_SharedMesh.bounds;
			Geometry.TransformBox(transform.localToWorldMatrix, b.min, b.max, out min, out max);
		}

		// Front faces only (a front face winds clockwise seen from its front), as Unity's mesh raycasts.
		internal override bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (!Bake())
				return false;
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			Matrix4x4 toLocal = toWorld.inverse;
			float best;
			int found;
			if (!m_Grid.Raycast(toLocal.MultiplyPoint3x4(origin), toLocal.MultiplyVector(dir), maxDistance, out best, out found))
				return false;
			Vector3[] v = m_Grid.vertices;
			int[] tris = m_Grid.triangles;
			Vector3 wa = toWorld.MultiplyPoint3x4(v[tris[found]]);
			Vector3 wb = toWorld.MultiplyPoint3x4(v[tris[found + 1]]);
			Vector3 wc = toWorld.MultiplyPoint3x4(v[tris[found + 2]]);
			hit = new RaycastHit(origin + dir * best, Vector3.Cross(wb - wa, wc - wa).normalized, best, this);
			return true;
		}

		internal override bool CapsuleContact(Vector3 a, Vector3 b, float r, out Contact contact)
		{
			contact = new Contact();
			if (!Bake())
				return false;
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			Vector3 e = new Vector3(r, r, r);
			Vector3 lo, hi;
			// Only the triangles whose local box meets the capsule's local box are tested.
			Geometry.TransformBox(toWorld.inverse, Vector3.Min(a, b) - e, Vector3.Max(a, b) + e, out lo, out hi);
			Vector3[] v = m_Grid.vertices;
			int[] tris = m_Grid.triangles;
			m_Grid.Near(lo, hi, s_Found);
			foreach (int i in s_Found)
			{
				Vector3 p = v[tris[i]], q = v[tris[i + 1]], s = v[tris[i + 2]];
				if (Math.Max(p.x, Math.Max(q.x, s.x)) < lo.x || Math.Min(p.x, Math.Min(q.x, s.x)) > hi.x
					|| Math.Max(p.y, Math.Max(q.y, s.y)) < lo.y || Math.Min(p.y, Math.Min(q.y, s.y)) > hi.y
					|| Math.Max(p.z, Math.Max(q.z, s.z)) < lo.z || Math.Min(p.z, Math.Min(q.z, s.z)) > hi.z)
					continue;
				Geometry.TriangleContact(toWorld.MultiplyPoint3x4(p), toWorld.MultiplyPoint3x4(q), toWorld.MultiplyPoint3x4(s), a, b, r, ref contact);
			}
			return contact.depth > 0f;
		}

		// When it moves, the mesh is taken as its bounds.
		internal override void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			if (m_SharedMesh == null)
			{
				base.GetCapsule(out a, out b, out r);
				return;
			}
			Bounds bounds = m_SharedMesh.bounds;
			BoxCapsule(transform.localToWorldMatrix, bounds.center, bounds.extents, out a, out b, out r);
		}
	}
}

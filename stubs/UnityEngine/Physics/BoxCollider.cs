// Stand-in of the Unity engine: UnityEngine.BoxCollider (plain physics, not the engine).
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; Physics.Changed(this); } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; Physics.Changed(this); } }

		// Corner i has bit 1 for +x, 2 for +y, 4 for +z; two triangles a face.
		static readonly int[] s_Triangles = {
			0, 2, 6, 0, 6, 4, 1, 3, 7, 1, 7, 5,
			0, 1, 5, 0, 5, 4, 2, 3, 7, 2, 7, 6,
			0, 1, 3, 0, 3, 2, 4, 5, 7, 4, 7, 6 };

		void LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 e = new Vector3(Math.Abs(m_Size.x), Math.Abs(m_Size.y), Math.Abs(m_Size.z)) * 0.5f;
			min = m_Center - e;
			max = m_Center + e;
		}

		internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 lo, hi;
			LocalBox(out lo, out hi);
			Geometry.TransformBox(transform.localToWorldMatrix, lo, hi, out min, out max);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 lo, hi;
			LocalBox(out lo, out hi);
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			float t, tExit, side;
			int axis;
			// The local ray keeps the world's t: local point = local origin + local dir * t.
			if (!Geometry.RayBox(toLocal.MultiplyPoint3x4(origin), toLocal.MultiplyVector(dir), lo, hi, maxDistance, out t, out tExit, out axis, out side) || t < 0f || axis < 0)
				return false;
			Vector3 n = Vector3.zero;
			n[axis] = side;
			hit = new RaycastHit(origin + dir * t, transform.TransformDirection(n).normalized, t, this);
			return true;
		}

		internal override bool CapsuleContact(Vector3 a, Vector3 b, float r, out Contact contact)
		{
			contact = new Contact();
			Vector3 lo, hi;
			LocalBox(out lo, out hi);
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			Matrix4x4 toLocal = toWorld.inverse;
			Vector3 la = toLocal.MultiplyPoint3x4(a), lb = toLocal.MultiplyPoint3x4(b);
			float t, tExit, side;
			int axis;
			if (Geometry.RayBox(la, lb - la, lo, hi, 1f, out t, out tExit, out axis, out side))
			{
				// The segment itself is inside the box: out through the face nearest to a point of it inside.
				Vector3 p = Vector3.Max(lo, Vector3.Min(hi, la + (lb - la) * Mathf.Clamp01(t)));
				float best = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					Vector3 col = new Vector3(toWorld[0, i], toWorld[1, i], toWorld[2, i]);
					float scale = col.magnitude;
					float dn = (p[i] - lo[i]) * scale, dp = (hi[i] - p[i]) * scale;
					if (dn < best) { best = dn; contact.normal = -col / scale; contact.point = p; contact.point[i] = lo[i]; }
					if (dp < best) { best = dp; contact.normal = col / scale; contact.point = p; contact.point[i] = hi[i]; }
				}
				contact.point = toWorld.MultiplyPoint3x4(contact.point);
				contact.depth = r + best;
				return true;
			}
			Vector3[] c = new Vector3[8];
			for (int i = 0; i < 8; i++)
				c[i] = toWorld.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z));
			for (int i = 0; i < s_Triangles.Length; i += 3)
				Geometry.TriangleContact(c[s_Triangles[i]], c[s_Triangles[i + 1]], c[s_Triangles[i + 2]], a, b, r, ref contact);
			return contact.depth > 0f;
		}

		/// <summary>
		/// When this box is the collider that moves, the stub treats it as a capsule along its
		/// longest side, with its smallest half side as radius, so its corners are rounded off;
		/// Unity moves it as an exact box.
		/// </summary>
		internal override void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			BoxCapsule(transform.localToWorldMatrix, m_Center, m_Size * 0.5f, out a, out b, out r);
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.SphereCollider (plain physics, not the engine).
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; Physics.Changed(this); } }
		public float radius { get { return m_Radius; } set { m_Radius = value; Physics.Changed(this); } }

		// A sphere is a capsule of no length; its radius grows with the largest scale, as in Unity.
		internal override void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			a = b = transform.TransformPoint(m_Center);
			r = m_Radius * MaxAbs(MaxAbs(s.x, s.y), s.z);
		}

		internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 a, b;
			float r;
			GetCapsule(out a, out b, out r);
			CapsuleBounds(a, b, r, out min, out max);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit) { return RaycastCapsule(origin, dir, maxDistance, out hit); }
		internal override bool CapsuleContact(Vector3 a, Vector3 b, float r, out Contact contact) { return CapsuleContactCapsule(a, b, r, out contact); }
	}
}

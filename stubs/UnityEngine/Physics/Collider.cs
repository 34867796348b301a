// Stand-in of the Unity engine: UnityEngine.Collider (plain physics shapes, not the engine).
using System;

namespace UnityEngine
{
	// The base of the shapes. Each shape answers, in world space: its bounds, a ray test, how deep a capsule
	// sinks into it, and itself as a capsule when it is the one that moves. The first three default to the
	// shape's capsule (sphere, capsule, character controller); box and mesh answer for their own shape.
	public class Collider : Component
	{
		internal int m_Index = -1;
		bool m_Enabled = true;
		bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		public Rigidbody attachedRigidbody { get { return gameObject == null ? null : GetComponentInParent<Rigidbody>(); } }

		internal override void OnAttach() { Physics.Register(this); }
		internal override void OnDetach() { Physics.Unregister(this); }

		// Enabled, not destroyed, on an active GameObject.
		internal bool live { get { return m_Enabled && !m_Destroyed && gameObject != null && !gameObject.m_IsPrefab && gameObject.activeInHierarchy; } }

		internal virtual void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 a, b;
			float r;
			GetCapsule(out a, out b, out r);
			CapsuleBounds(a, b, r, out min, out max);
		}

		// dir is normalized; a ray that starts inside the shape does not hit it, as in Unity.
		internal virtual bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			Vector3 a, b, n;
			float r, t;
			GetCapsule(out a, out b, out r);
			hit = new RaycastHit();
			if (!Geometry.RayCapsule(origin, dir, a, b, r, out t, out n) || t > maxDistance)
				return false;
			hit = new RaycastHit(origin + dir * t, n, t, this);
			return true;
		}

		internal virtual bool CapsuleContact(Vector3 a, Vector3 b, float r, out Contact contact)
		{
			Vector3 ca, cb;
			float cr;
			GetCapsule(out ca, out cb, out cr);
			return Geometry.CapsuleContact(ca, cb, cr, a, b, r, out contact);
		}

		internal virtual void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			a = b = transform.position;
			r = 0f;
		}

		internal static void CapsuleBounds(Vector3 a, Vector3 b, float r, out Vector3 min, out Vector3 max)
		{
			Vector3 e = new Vector3(r, r, r);
			min = Vector3.Min(a, b) - e;
			max = Vector3.Max(a, b) + e;
		}

		internal static float MaxAbs(float x, float y) { return Math.Max(Math.Abs(x), Math.Abs(y)); }

		// A box (local center and half sides) that moves is taken as the capsule along its longest side,
		// with its smallest half side as radius.
		internal static void BoxCapsule(Matrix4x4 toWorld, Vector3 center, Vector3 half, out Vector3 a, out Vector3 b, out float r)
		{
			for (int i = 0; i < 3; i++)
				half[i] = Math.Abs(half[i]) * new Vector3(toWorld[0, i], toWorld[1, i], toWorld[2, i]).magnitude;
			int longest = half.x >= half.y && half.x >= half.z ? 0 : (half.y >= half.z ? 1 : 2);
			r = Math.Min(half.x, Math.Min(half.y, half.z));
			Vector3 axis = Vector3.zero;
			axis[longest] = 1f;
			Vector3 u = toWorld.MultiplyVector(axis).normalized;
			Vector3 c = toWorld.MultiplyPoint3x4(center);
			a = c - u * (half[longest] - r);
			b = c + u * (half[longest] - r);
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.CharacterController (an upright capsule that Move sweeps against the
// scene's colliders and slides along them; plain physics, not the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		Vector3 m_Center = Vector3.zero;
		float m_Radius = 0.5f;
		float m_Height = 2f;
		float m_StepOffset = 0.3f;
		bool m_IsGrounded;
		Vector3 m_Velocity;

		// Ground steeper than this (Unity's default slopeLimit) pushes the capsule back instead of holding it.
		const float SlopeLimit = 45f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		// Kept for the caller; Move does not climb steps by itself.
		public float stepOffset { get { return m_StepOffset; } set { m_StepOffset = value; } }
		public bool isGrounded { get { return m_IsGrounded; } }
		public Vector3 velocity { get { return m_Velocity; } }

		internal override void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			r = m_Radius * MaxAbs(s.x, s.z);
			float half = Math.Max(0f, m_Height * Math.Abs(s.y) * 0.5f - r);
			Vector3 c = transform.TransformPoint(m_Center);
			a = c - Vector3.up * half;
			b = c + Vector3.up * half;
		}

		// Unity's default skin: the capsule keeps this far off what it touches.
		const float SkinWidth = 0.08f;

		// Moves by motion in steps of a quarter of the radius; after each step the capsule is pushed out of every
		// enabled solid collider it sinks into (its own child colliders aside), which slides it along them.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			Vector3 a, b;
			float r;
			GetCapsule(out a, out b, out r);
			r += SkinWidth;
			Vector3 offA = a - start, offB = b - start;

			Vector3 lo, hi;
			CapsuleBounds(a, b, r, out lo, out hi);
			Vector3 margin = new Vector3(r, r, r);
			List<Collider> near = Physics.Near(Vector3.Min(lo, lo + motion) - margin, Vector3.Max(hi, hi + motion) + margin, false);
			near.RemoveAll(c => c == this || c.transform.IsChildOf(transform));

			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			float groundY = (float)Math.Cos(SlopeLimit * Mathf.Deg2Rad);
			int steps = Mathf.Clamp(Mathf.CeilToInt(motion.magnitude / Math.Max(r * 0.25f, 0.001f)), 1, 200);
			Vector3 pos = start;
			for (int s = 0; s < steps; s++)
			{
				pos += motion / steps;
				for (int pass = 0; pass < 6; pass++)
				{
					bool pushed = false;
					foreach (Collider other in near)
					{
						Contact c;
						if (!other.CapsuleContact(pos + offA, pos + offB, r, out c))
							continue;
						// Walkable ground lifts the capsule straight up, so it does not slide down slopes.
						pos += c.normal.y > groundY ? Vector3.up * (c.depth / c.normal.y) : c.normal * c.depth;
						flags |= c.normal.y > 0.05f ? CollisionFlags.Below : (c.normal.y < -0.05f ? CollisionFlags.Above : CollisionFlags.Sides);
						pushed = true;
						if (!hits.Exists(h => h.m_Collider == other))
							hits.Add(new ControllerColliderHit { m_Collider = other, m_MoveDirection = motion.normalized });
					}
					if (!pushed)
						break;
				}
			}
			transform.position = pos;
			m_IsGrounded = (flags & CollisionFlags.Below) != 0;
			m_Velocity = Time.deltaTime > 0f ? (pos - start) / Time.deltaTime : Vector3.zero;
			foreach (ControllerColliderHit h in hits)
				if (!m_Destroyed && h.m_Collider)
					gameObject.SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.Rigidbody (plain integration each fixed step, not the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves itself each fixed step from its velocity, gravity and added forces, but contacts only
	/// push it out and cancel velocity into surfaces, never turning it, unlike Unity, where
	/// contacts also give spin.
	/// </summary>
	public class Rigidbody : Component
	{
		internal int m_Index = -1;
		Vector3 m_Velocity;
		Vector3 m_AngularVelocity;
		// Velocity changes from forces added since the last step.
		Vector3 m_PendingVelocity;
		Vector3 m_PendingAngular;
		float m_Mass = 1f;
		bool m_UseGravity = true;
		bool m_IsKinematic;
		RigidbodyConstraints m_Constraints;

		// Unity's default angular drag and friction.
		const float AngularDrag = 0.05f;
		const float Friction = 0.6f;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = Math.Max(value, 1e-7f); } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		internal override void OnAttach() { Physics.Register(this); }
		internal override void OnDetach() { Physics.Unregister(this); }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			m_PendingVelocity += VelocityChange(force, mode);
		}

		// The force, and a spin from its torque about the body's position (the body taken as a solid ball of its
		// colliders' size).
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			Vector3 lo, hi;
			Bounds(out lo, out hi);
			float r = Math.Max((hi - lo).magnitude * 0.5f, 0.1f);
			m_PendingAngular += VelocityChange(Vector3.Cross(position - transform.position, force), mode) / (0.4f * r * r);
		}

		// Away from the explosion, fading to nothing at its radius; upwardsModifier lowers the point it pushes from.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 p = transform.position;
			float dist = Vector3.Distance(p, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			Vector3 dir = p - (explosionPosition - Vector3.up * upwardsModifier);
			dir = dir.sqrMagnitude > 1e-12f ? dir.normalized : Vector3.up;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce(dir * f, mode);
		}

		Vector3 VelocityChange(Vector3 force, ForceMode mode)
		{
			// Only Impulse is told apart here: Acceleration and VelocityChange are treated as
			// Force, scaled by the step and divided by mass, whereas Unity ignores mass for both
			// and applies VelocityChange as given.
			if (mode == ForceMode.Impulse)
				return force / m_Mass;
			return force * Time.fixedDeltaTime / m_Mass;
		}

		// This body's own solid colliders (on it or its children, not under another body).
		internal List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in GetComponentsInChildren<Collider>())
				if (c.live && !c.isTrigger && !(c is CharacterController) && c.attachedRigidbody == this)
					list.Add(c);
			return list;
		}

		void Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
			foreach (Collider c in Colliders())
			{
				Vector3 lo, hi;
				c.GetWorldBounds(out lo, out hi);
				min = Vector3.Min(min, lo);
				max = Vector3.Max(max, hi);
			}
		}

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			if ((c & x) != 0) v.x = 0f;
			if ((c & y) != 0) v.y = 0f;
			if ((c & z) != 0) v.z = 0f;
			return v;
		}

		// One fixed step: forces, gravity, spin, then the move in small steps, each followed by pushing the
		// body's colliders out of the solid colliders around; the velocity into a surface is dropped and
		// ground friction slows the sliding. New touches are added to enters.
		internal void Step(float dt, HashSet<long> touching, List<Physics.Touch> enters)
		{
			if (m_IsKinematic)
			{
				m_PendingVelocity = m_PendingAngular = Vector3.zero;
				return;
			}
			Vector3 v = m_Velocity + m_PendingVelocity;
			Vector3 w = m_AngularVelocity + m_PendingAngular;
			m_PendingVelocity = m_PendingAngular = Vector3.zero;
			if (m_UseGravity)
				v += Physics.gravity * dt;
			v = Freeze(v, m_Constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			w = Freeze(w * Math.Max(0f, 1f - AngularDrag * dt), m_Constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			if (w.sqrMagnitude > 1e-12f)
				transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * transform.rotation;

			Vector3 motion = v * dt;
			List<Collider> own = Colliders();
			Vector3 start = transform.position;
			if (own.Count == 0)
			{
				transform.position = start + motion;
				m_Velocity = v;
				m_AngularVelocity = w;
				return;
			}

			Vector3[] offA = new Vector3[own.Count], offB = new Vector3[own.Count];
			float[] radius = new float[own.Count];
			float minR = float.PositiveInfinity;
			Vector3 lo = start, hi = start;
			for (int i = 0; i < own.Count; i++)
			{
				Vector3 a, b;
				own[i].GetCapsule(out a, out b, out radius[i]);
				offA[i] = a - start;
				offB[i] = b - start;
				minR = Math.Min(minR, radius[i]);
				Vector3 e = new Vector3(radius[i], radius[i], radius[i]);
				lo = Vector3.Min(lo, Vector3.Min(a, b) - e);
				hi = Vector3.Max(hi, Vector3.Max(a, b) + e);
			}
			Vector3 margin = new Vector3(minR, minR, minR);
			List<Collider> near = Physics.Near(Vector3.Min(lo, lo + motion) - margin, Vector3.Max(hi, hi + motion) + margin, false);
			near.RemoveAll(c => c.attachedRigidbody == this);

			int steps = Mathf.Clamp(Mathf.CeilToInt(motion.magnitude / Math.Max(minR * 0.5f, 0.001f)), 1, 200);
			Vector3 pos = start;
			Vector3 ground = Vector3.zero;
			for (int s = 0; s < steps; s++)
			{
				pos += motion / steps;
				for (int pass = 0; pass < 4; pass++)
				{
					bool pushed = false;
					for (int i = 0; i < own.Count; i++)
					{
						foreach (Collider other in near)
						{
							Contact c;
							if (!other.CapsuleContact(pos + offA[i], pos + offB[i], radius[i], out c))
								continue;
							pos += c.normal * c.depth;
							pushed = true;
							long key = Physics.PairKey(own[i], other);
							if (touching.Add(key))
								enters.Add(new Physics.Touch { key = key, body = this, own = own[i], other = other, point = c.point });
							float into = Vector3.Dot(v, c.normal);
							if (into < 0f)
								v -= c.normal * into;
							// Friction acts only on contacts whose normal has an up part above
							// 0.7, and only the last such one is kept; Unity applies friction at
							// every contact.
							if (c.normal.y > 0.7f)
								ground = c.normal;
						}
					}
					if (!pushed)
						break;
				}
			}
			if (ground != Vector3.zero)
			{
				Vector3 slide = v - ground * Vector3.Dot(v, ground);
				float speed = slide.magnitude, slow = Friction * Physics.gravity.magnitude * dt;
				v -= speed > slow ? slide * (slow / speed) : slide;
			}
			transform.position = pos;
			m_Velocity = v;
			m_AngularVelocity = w;
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.CapsuleCollider (plain physics, not the engine).
using System;

namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		float m_Radius = 0.5f;
		float m_Height = 2f;
		/// <summary>
		/// Unity exposes this as the public direction property; here nothing sets it, so the
		/// capsule always lies along y.
		/// </summary>
		int m_Direction = 1; // the axis the capsule lies along: 0 x, 1 y, 2 z

		public Vector3 center { get { return m_Center; } set { m_Center = value; Physics.Changed(this); } }
		public float radius { get { return m_Radius; } set { m_Radius = value; Physics.Changed(this); } }
		public float height { get { return m_Height; } set { m_Height = value; Physics.Changed(this); } }

		internal override void GetCapsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			int d = Mathf.Clamp(m_Direction, 0, 2);
			Vector3 axis = Vector3.zero;
			axis[d] = 1f;
			r = m_Radius * MaxAbs(s[(d + 1) % 3], s[(d + 2) % 3]);
			float half = Math.Max(0f, m_Height * Math.Abs(s[d]) * 0.5f - r);
			Vector3 c = transform.TransformPoint(m_Center);
			Vector3 u = transform.TransformDirection(axis).normalized;
			a = c - u * half;
			b = c + u * half;
		}
	}
}

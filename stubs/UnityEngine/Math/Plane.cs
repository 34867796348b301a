// Stand-in of the Unity engine: UnityEngine.Plane (plain math, not the engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	// Points p on the plane satisfy Dot(normal, p) + m_Distance == 0.
	[Serializable]
	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Cross(b - a, c - a).normalized;
			m_Distance = -Vector3.Dot(m_Normal, a);
		}

		public Vector3 normal { get { return m_Normal; } }

		public void Flip() { m_Normal = -m_Normal; m_Distance = -m_Distance; }

		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(m_Normal, point) + m_Distance; }

		public override string ToString()
		{
			return "(normal:" + m_Normal + ", distance:" + m_Distance.ToString("F1", CultureInfo.InvariantCulture) + ")";
		}
	}
}

// Stand-in of the Unity engine: UnityEngine.SphereCollider (plain physics, not the engine).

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
	}
}

// Stand-in of the Unity engine: UnityEngine.ControllerColliderHit (what OnControllerColliderHit gets). Not the engine.
using System;

namespace UnityEngine
{
	public class ControllerColliderHit
	{
		internal Collider m_Collider;
		internal Vector3 m_MoveDirection;

		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Vector3 moveDirection { get { return m_MoveDirection; } }
	}
}

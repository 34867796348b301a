// Stand-in of the Unity engine: UnityEngine.Camera (real projection math on its Transform and the stand-in Screen; nothing is rendered).
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera that fills the screen. It looks along its Transform's forward (+z); a
	// viewport point's z is the distance in front of the camera along that axis.
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;

		// Unity's old name of fieldOfView.
		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first enabled camera on an active GameObject tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_Cameras)
					if (c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		internal override void OnAttach() { s_Cameras.Add(this); }
		internal override void OnDetach() { s_Cameras.Remove(this); }

		float TanHalfFov { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = p.z * TanHalfFov;
			return new Vector3(0.5f + 0.5f * p.x / (h * aspect), 0.5f + 0.5f * p.y / h, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = position.z * TanHalfFov;
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}
}

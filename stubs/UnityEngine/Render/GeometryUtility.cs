// Stand-in of the Unity engine: UnityEngine.GeometryUtility (real frustum math).
namespace UnityEngine
{
	public static class GeometryUtility
	{
		// Six planes facing into the camera's view: left, right, bottom, top, near, far.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float n = camera.nearClipPlane, f = camera.farClipPlane;
			Vector3 n00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, n));
			Vector3 n10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, n));
			Vector3 n01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, n));
			Vector3 n11 = camera.ViewportToWorldPoint(new Vector3(1f, 1f, n));
			Vector3 f00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, f));
			Vector3 f10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, f));
			Vector3 f01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, f));
			Vector3 inside = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, (n + f) * 0.5f));
			return new Plane[]
			{
				Facing(n00, n01, f00, inside),
				Facing(n10, n11, f10, inside),
				Facing(n00, n10, f00, inside),
				Facing(n01, n11, f01, inside),
				Facing(n00, n10, n01, inside),
				Facing(f00, f10, f01, inside),
			};
		}

		static Plane Facing(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
		{
			Plane plane = new Plane(a, b, c);
			if (plane.GetDistanceToPoint(inside) < 0f) plane.Flip();
			return plane;
		}

		// False only when the whole box lies behind one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal;
				float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
				if (plane.GetDistanceToPoint(c) + reach < 0f) return false;
			}
			return true;
		}
	}
}

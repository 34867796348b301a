// Stand-in of the Unity engine: UnityEngine.RectTransform (a Transform with a 2D position in its parent's rect; no layout, not the engine).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		// Anchors and pivot stay at the parent's centre, so the anchored position is the local x and y.
		public Vector2 anchoredPosition
		{
			get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

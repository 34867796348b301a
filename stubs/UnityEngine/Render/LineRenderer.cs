// Stand-in of the Unity engine: UnityEngine.LineRenderer (keeps its points, draws nothing).
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		// A new line has two points, as in Unity.
		readonly Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			m_Positions[index] = position;
		}
	}
}

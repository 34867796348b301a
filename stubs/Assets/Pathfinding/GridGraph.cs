// Stand-in of the Asset Store package A* Pathfinding Project: GridGraph (a grid's placement and size in nodes; holds no nodes). Not the package.
using UnityEngine;

namespace Pathfinding
{
	public class GridGraph : NavGraph
	{
		public Vector3 center;
		public int width;
		public int depth;
		public float nodeSize = 1f;
		public Vector2 unclampedSize;

		// The world size follows the node counts.
		public void UpdateSizeFromWidthDepth()
		{
			unclampedSize = new Vector2(width * nodeSize, depth * nodeSize);
		}
	}
}

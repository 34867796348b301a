// Stand-in of the Asset Store package A* Pathfinding Project: Path (the result of a path request). Not the package.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public bool error;
		public List<Vector3> vectorPath = new List<Vector3>();
	}
}

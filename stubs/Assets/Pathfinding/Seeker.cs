// Stand-in of the Asset Store package A* Pathfinding Project: Seeker (answers a path request with the straight line from start to end). Not the package.
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	// The callback gets the path at once, before StartPath returns.
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		Path p = new Path();
		p.vectorPath.Add(start);
		p.vectorPath.Add(end);
		if (callback != null) callback(p);
		return p;
	}
}

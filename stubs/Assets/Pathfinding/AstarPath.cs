// Stand-in of the Asset Store package A* Pathfinding Project: AstarPath (the component holding the graphs; it builds no nodes). Not the package.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	// The graphs are the scene's: the start puts them in astarData.graphs, as the scene file would.
	public AstarData astarData = new AstarData();

	// Paths of this stand-in are straight lines (see Seeker), so a scan has no nodes to build; it says what it scanned.
	public void Scan()
	{
		Debug.Log("A* scanned " + astarData.graphs.Length + " graph(s)");
	}
}

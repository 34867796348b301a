// Stand-in of the Asset Store package A* Pathfinding Project: LayerGridGraph (a grid graph with several layers; holds no nodes). Not the package.
namespace Pathfinding
{
	public class LayerGridGraph : GridGraph
	{
	}
}

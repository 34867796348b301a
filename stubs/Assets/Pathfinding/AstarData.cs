// Stand-in of the Asset Store package A* Pathfinding Project: AstarData (the list of graphs). Not the package.
namespace Pathfinding
{
	public class AstarData
	{
		public NavGraph[] graphs = new NavGraph[0];
	}
}

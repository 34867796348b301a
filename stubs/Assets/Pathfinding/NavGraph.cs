// Stand-in of the Asset Store package A* Pathfinding Project: NavGraph (base of the graphs). Not the package.
namespace Pathfinding
{
	public abstract class NavGraph
	{
	}
}

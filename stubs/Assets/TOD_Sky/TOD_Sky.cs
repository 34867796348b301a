// Stand-in of the Asset Store package Time of Day (TOD_Sky: the sky component; it draws nothing, it keeps the cycle's date and hour). Not the package.
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
}

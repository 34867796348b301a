// Stand-in of the Asset Store package Time of Day (TOD_CycleParameters: the sky's date and hour, a plain holder). Not the package.
using System;

[Serializable]
public class TOD_CycleParameters
{
	public DateTime DateTime = new DateTime(2000, 1, 1, 12, 0, 0);
}

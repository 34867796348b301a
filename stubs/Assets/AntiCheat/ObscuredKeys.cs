// Stand-in of the Asset Store package CodeStage Anti-Cheat Toolkit: the per-instance keys of the obscured types. Not the package.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKeys
	{
		// A key only hides the value in memory; any key gives the same value back.
		internal static int NextInt() { return System.Random.Shared.Next(1, int.MaxValue); }
	}
}

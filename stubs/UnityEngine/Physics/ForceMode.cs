// Stand-in of the Unity engine: UnityEngine.ForceMode, RigidbodyConstraints, CollisionFlags, QueryTriggerInteraction (Unity's values).
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }
}

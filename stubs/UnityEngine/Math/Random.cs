// Stand-in of the Unity engine: UnityEngine.Random (seeded and repeatable, not the engine's generator).
namespace UnityEngine
{
	// One shared xorshift128 generator. It starts from seed 0, so a run repeats.
	public static class Random
	{
		struct State
		{
			internal uint s0, s1, s2, s3;
		}

		static State s_State = Seeded(0);

		static State Seeded(int seed)
		{
			State st = new State();
			uint v = (uint)seed;
			st.s0 = Mix(v += 0x9E3779B9u);
			st.s1 = Mix(v += 0x9E3779B9u);
			st.s2 = Mix(v += 0x9E3779B9u);
			st.s3 = Mix(v += 0x9E3779B9u);
			if ((st.s0 | st.s1 | st.s2 | st.s3) == 0u)
				st.s3 = 1u;
			return st;
		}

		// Spreads the bits so that near seeds give unrelated states.
		static uint Mix(uint v)
		{
			v ^= v >> 16; v *= 0x7FEB352Du;
			v ^= v >> 15; v *= 0x846CA68Bu;
			v ^= v >> 16;
			return v;
		}

		// Host.Reset starts it again from seed 0.
		internal static void Reset()
		{
			s_State = Seeded(0);
		}

		static uint NextUInt()
		{
			uint t = s_State.s0 ^ (s_State.s0 << 11);
			s_State.s0 = s_State.s1;
			s_State.s1 = s_State.s2;
			s_State.s2 = s_State.s3;
			s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
			return s_State.s3;
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFF; }
		}

		// min..max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; with min > max the result is in max+1..min; min == max gives min.
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + (long)(NextUInt() % (ulong)((long)max - min)));
			if (min > max)
				return (int)(min - (long)(NextUInt() % (ulong)((long)min - max)));
			return min;
		}
	}
}

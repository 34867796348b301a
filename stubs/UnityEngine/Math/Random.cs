// Stand-in of the Unity engine: UnityEngine.Random (seeded and repeatable, not the engine's generator).
using System;

namespace UnityEngine
{
	// One shared xorshift128 generator. It starts from seed 0, so a run repeats unless the caller seeds it.
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		static State s_State = Seeded(0);
		static int s_Seed;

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

		public static void InitState(int seed)
		{
			s_Seed = seed;
			s_State = Seeded(seed);
		}

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		public static State state
		{
			get { return s_State; }
			set { s_State = value; }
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

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float a = Range(0f, 2f * Mathf.PI);
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = Range(0f, 2f * Mathf.PI);
				float r = (float)Math.Sqrt(value);
				return new Vector2(r * (float)Math.Cos(a), r * (float)Math.Sin(a));
			}
		}

		// A uniformly spread unit quaternion.
		public static Quaternion rotation
		{
			get
			{
				float u1 = value, u2 = Range(0f, 2f * Mathf.PI), u3 = Range(0f, 2f * Mathf.PI);
				float a = (float)Math.Sqrt(1f - u1), b = (float)Math.Sqrt(u1);
				return new Quaternion(a * (float)Math.Sin(u2), a * (float)Math.Cos(u2), b * (float)Math.Sin(u3), b * (float)Math.Cos(u3));
			}
		}

		public static Quaternion rotationUniform { get { return rotation; } }
	}
}

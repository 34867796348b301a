// Stand-in of the Unity engine: UnityEngine.Physics (queries against the scene's colliders, and the fixed step that
// moves rigidbodies and sends collision and trigger messages). Plain physics, not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		static readonly Vector3 s_DefaultGravity = new Vector3(0f, -9.81f, 0f);
		static Vector3 s_Gravity = s_DefaultGravity;
		public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

		// Every collider and rigidbody attached to a GameObject (active or not); each keeps its place in the list.
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		static int s_BodiesVersion;
		// Each collider's world bounds, kept beside the list for the broad phase (see BoundsOf).
		struct Box
		{
			public Vector3 min, max;
			public int frame, bodies;
			public bool moves;
		}
		static readonly List<Box> s_Boxes = new List<Box>();
		// Pairs touching at the last step (collisions) and overlapping (triggers).
		static HashSet<long> s_Touching = new HashSet<long>();
		static Dictionary<long, KeyValuePair<Collider, Collider>> s_Overlaps = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static Physics()
		{
			Host.AfterFixedUpdate += Step;
			Host.Resetting += () =>
			{
				s_Gravity = s_DefaultGravity;
				foreach (Collider c in s_Colliders)
					c.m_Index = -1;
				foreach (Rigidbody b in s_Bodies)
					b.m_Index = -1;
				s_Colliders.Clear();
				s_Boxes.Clear();
				s_Bodies.Clear();
				s_Touching.Clear();
				s_Overlaps.Clear();
			};
		}

		// ---------- queries ----------

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, out hitInfo, null);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction, out hitInfo, null);
		}

		// Every collider the ray meets, each with its nearest hit, in no set order (as Unity).
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit hit;
			List<RaycastHit> all = new List<RaycastHit>();
			Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, out hit, all);
			return all.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 d = end - start;
			return Cast(start, d, d.magnitude, layerMask, queryTriggerInteraction, out hitInfo, null);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> found = new List<Collider>();
			Vector3 e = new Vector3(radius, radius, radius);
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				Vector3 lo, hi;
				BoundsOf(i, out lo, out hi);
				Contact contact;
				if (Geometry.Overlap(position - e, position + e, lo, hi) && Accepts(c, layerMask, queryTriggerInteraction) && c.CapsuleContact(position, position, radius, out contact))
					found.Add(c);
			}
			return found.ToArray();
		}

		// Queries see colliders that are live, on a layer in the mask, and triggers unless told to ignore them
		// (Unity's queriesHitTriggers is on by default).
		static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q)
		{
			return c.live && ((1 << c.gameObject.layer) & layerMask) != 0 && !(c.isTrigger && q == QueryTriggerInteraction.Ignore);
		}

		// The nearest hit into hit; every hit into all when it is given. Each collider's world bounds are tested
		// before its shape.
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q, out RaycastHit hit, List<RaycastHit> all)
		{
			hit = new RaycastHit();
			float len = direction.magnitude;
			if (len < 1e-12f)
				return false;
			Vector3 dir = direction / len;
			Vector3 inv = Geometry.Inverse(dir);
			float best = maxDistance;
			bool any = false;
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				float reach = all != null ? maxDistance : best;
				Vector3 lo, hi;
				BoundsOf(i, out lo, out hi);
				RaycastHit h;
				if (!Geometry.RayMeetsBox(origin, inv, lo, hi, reach) || !Accepts(c, layerMask, q) || !c.RaycastShape(origin, dir, reach, out h))
					continue;
				if (all != null)
					all.Add(h);
				if (!any || h.distance < best)
				{
					hit = h;
					best = h.distance;
					any = true;
				}
			}
			return any;
		}

		// ---------- the scene's colliders and bodies ----------

		internal static void Register(Collider c)
		{
			if (c.m_Index >= 0 && c.m_Index < s_Colliders.Count && ReferenceEquals(s_Colliders[c.m_Index], c))
				return;
			c.m_Index = s_Colliders.Count;
			s_Colliders.Add(c);
			s_Boxes.Add(new Box { frame = int.MinValue });
		}

		internal static void Unregister(Collider c)
		{
			int i = c.m_Index;
			if (i < 0 || i >= s_Colliders.Count || !ReferenceEquals(s_Colliders[i], c))
				return;
			int end = s_Colliders.Count - 1;
			Collider last = s_Colliders[end];
			s_Colliders[i] = last;
			s_Boxes[i] = s_Boxes[end];
			last.m_Index = i;
			s_Colliders.RemoveAt(end);
			s_Boxes.RemoveAt(end);
			c.m_Index = -1;
		}

		// A collider's shape was changed: its bounds are measured again.
		internal static void Changed(Collider c)
		{
			int i = c.m_Index;
			if (i >= 0 && i < s_Colliders.Count && ReferenceEquals(s_Colliders[i], c))
				s_Boxes[i] = new Box { frame = int.MinValue };
		}

		// The world bounds of collider i. They are measured once a frame, or at each call for a collider that
		// moves by physics (one under a rigidbody or a controller); another collider moved by a script shows
		// its new bounds from the next frame on.
		static void BoundsOf(int i, out Vector3 min, out Vector3 max)
		{
			Box b = s_Boxes[i];
			int frame = Time.frameCount;
			if (b.frame != frame || b.moves)
			{
				Collider c = s_Colliders[i];
				if (b.bodies != s_BodiesVersion || b.frame == int.MinValue)
				{
					b.moves = c.attachedRigidbody != null || c.GetComponentInParent<CharacterController>() != null;
					b.bodies = s_BodiesVersion;
				}
				c.GetWorldBounds(out b.min, out b.max);
				b.frame = frame;
				s_Boxes[i] = b;
			}
			min = b.min;
			max = b.max;
		}

		internal static void Register(Rigidbody b)
		{
			if (b.m_Index >= 0 && b.m_Index < s_Bodies.Count && ReferenceEquals(s_Bodies[b.m_Index], b))
				return;
			b.m_Index = s_Bodies.Count;
			s_Bodies.Add(b);
			s_BodiesVersion++;
		}

		internal static void Unregister(Rigidbody b)
		{
			int i = b.m_Index;
			if (i < 0 || i >= s_Bodies.Count || !ReferenceEquals(s_Bodies[i], b))
				return;
			Rigidbody last = s_Bodies[s_Bodies.Count - 1];
			s_Bodies[i] = last;
			last.m_Index = i;
			s_Bodies.RemoveAt(s_Bodies.Count - 1);
			b.m_Index = -1;
			s_BodiesVersion++;
		}

		// The live solid colliders (and triggers too if asked) whose world bounds meet min-max.
		internal static List<Collider> Near(Vector3 min, Vector3 max, bool triggers)
		{
			List<Collider> list = new List<Collider>();
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				Vector3 lo, hi;
				BoundsOf(i, out lo, out hi);
				if (Geometry.Overlap(min, max, lo, hi) && (triggers || !c.isTrigger) && c.live)
					list.Add(c);
			}
			return list;
		}

		internal static long PairKey(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		// A body's collider that came to touch another collider in a step.
		internal struct Touch
		{
			public long key;
			public Rigidbody body;
			public Collider own, other;
			public Vector3 point;
		}

		// ---------- the fixed step (after the scripts' FixedUpdate) ----------

		static void Step()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			if (dt > 0f)
				StepBodies(dt);
			StepTriggers();
		}

		static void StepBodies(float dt)
		{
			HashSet<long> touching = new HashSet<long>();
			List<Touch> enters = new List<Touch>();
			foreach (Rigidbody b in s_Bodies.ToArray())
				if (b && !b.gameObject.m_IsPrefab && b.gameObject.activeInHierarchy)
					b.Step(dt, touching, enters);
			HashSet<long> before = s_Touching;
			s_Touching = touching;
			// OnCollisionEnter goes to both sides: to the body's GameObject about the other, and back.
			foreach (Touch t in enters)
			{
				if (before.Contains(t.key))
					continue;
				Rigidbody otherBody = t.other.attachedRigidbody;
				Send(t.body.gameObject, "OnCollisionEnter", new Collision { m_Collider = t.other, m_Rigidbody = otherBody,
					m_Contacts = new[] { new ContactPoint { m_Point = t.point } } });
				Send(otherBody != null ? otherBody.gameObject : t.other.gameObject, "OnCollisionEnter", new Collision { m_Collider = t.own, m_Rigidbody = t.body,
					m_Contacts = new[] { new ContactPoint { m_Point = t.point } } });
			}
		}

		// A trigger overlaps a collider when one of them moves by physics: it has a rigidbody, or is a
		// CharacterController. Enter, Stay and Exit go to both GameObjects. A pair whose side is disabled,
		// deactivated or destroyed is dropped without Exit, as in Unity.
		static void StepTriggers()
		{
			List<Collider> movers = new List<Collider>();
			foreach (Rigidbody b in s_Bodies)
				if (b && !b.gameObject.m_IsPrefab && b.gameObject.activeInHierarchy)
					foreach (Collider c in b.GetComponentsInChildren<Collider>())
						if (c.live && c.attachedRigidbody == b)
							movers.Add(c);
			List<Collider> triggers = new List<Collider>();
			foreach (Collider c in s_Colliders)
			{
				if (c is CharacterController && c.live)
					movers.Add(c);
				if (c.isTrigger && c.live)
					triggers.Add(c);
			}

			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			foreach (Collider t in triggers)
			{
				Rigidbody body = t.attachedRigidbody;
				Vector3 tlo, thi;
				t.GetWorldBounds(out tlo, out thi);
				List<Collider> others = movers;
				if (body != null)
					others = Near(tlo, thi, true);
				foreach (Collider o in others)
				{
					if (o == t || !o.live)
						continue;
					Vector3 lo, hi;
					o.GetWorldBounds(out lo, out hi);
					if (!Geometry.Overlap(tlo, thi, lo, hi) || (body != null && o.attachedRigidbody == body) || !Overlaps(t, o))
						continue;
					now[PairKey(t, o)] = new KeyValuePair<Collider, Collider>(t, o);
				}
			}
			Dictionary<long, KeyValuePair<Collider, Collider>> before = s_Overlaps;
			s_Overlaps = now;
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in now)
				SendBoth(p.Value.Key, p.Value.Value, before.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in before)
				if (!now.ContainsKey(p.Key) && p.Value.Key.live && p.Value.Value.live)
					SendBoth(p.Value.Key, p.Value.Value, "OnTriggerExit");
		}

		static bool IsCapsule(Collider c) { return c is SphereCollider || c is CapsuleCollider || c is CharacterController; }

		// One side is taken as its capsule (exact for spheres, capsules and controllers; for two boxes or meshes,
		// the one with the smaller bounds), the other by its own shape.
		static bool Overlaps(Collider x, Collider y)
		{
			if (IsCapsule(x) && !IsCapsule(y))
			{
				Collider t = x;
				x = y;
				y = t;
			}
			else if (!IsCapsule(x) && !IsCapsule(y))
			{
				Vector3 xlo, xhi, ylo, yhi;
				x.GetWorldBounds(out xlo, out xhi);
				y.GetWorldBounds(out ylo, out yhi);
				if ((xhi - xlo).sqrMagnitude < (yhi - ylo).sqrMagnitude)
				{
					Collider t = x;
					x = y;
					y = t;
				}
			}
			Vector3 a, b;
			float r;
			Contact c;
			y.GetCapsule(out a, out b, out r);
			return x.CapsuleContact(a, b, r, out c);
		}

		static void SendBoth(Collider a, Collider b, string message)
		{
			Send(a.gameObject, message, b);
			Send(b.gameObject, message, a);
		}

		static void Send(GameObject go, string message, object value)
		{
			if (go)
				go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

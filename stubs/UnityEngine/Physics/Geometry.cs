// Stand-in of the Unity engine: the plain geometry under the physics stand-in (closest points, ray tests). Not the engine.
using System;

namespace UnityEngine
{
	// How far a capsule (segment + radius) sinks into a collider: push it by normal * depth to get it out.
	internal struct Contact
	{
		public Vector3 point;
		public Vector3 normal;
		public float depth;
	}

	internal static class Geometry
	{
		const float Eps = 1e-9f;

		public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float l = Vector3.Dot(ab, ab);
			if (l < Eps)
				return a;
			return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
		}

		// Closest points c1 on segment p1-q1 and c2 on segment p2-q2.
		public static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s, t;
			if (a < Eps && e < Eps)
			{
				s = 0f;
				t = 0f;
			}
			else if (a < Eps)
			{
				s = 0f;
				t = Mathf.Clamp01(f / e);
			}
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e < Eps)
				{
					t = 0f;
					s = Mathf.Clamp01(-c / a);
				}
				else
				{
					float b = Vector3.Dot(d1, d2);
					float denom = a * e - b * b;
					s = denom > Eps ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f)
					{
						t = 0f;
						s = Mathf.Clamp01(-c / a);
					}
					else if (t > 1f)
					{
						t = 1f;
						s = Mathf.Clamp01((b - c) / a);
					}
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		// Closest point on triangle abc to p, by the region p falls in.
		public static Vector3 ClosestOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
		{
			Vector3 ab = b - a, ac = c - a, ap = p - a;
			float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
			if (d1 <= 0f && d2 <= 0f)
				return a;
			Vector3 bp = p - b;
			float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
			if (d3 >= 0f && d4 <= d3)
				return b;
			float vc = d1 * d4 - d3 * d2;
			if (vc <= 0f && d1 >= 0f && d3 <= 0f)
				return a + ab * (d1 / (d1 - d3));
			Vector3 cp = p - c;
			float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
			if (d6 >= 0f && d5 <= d6)
				return c;
			float vb = d5 * d2 - d1 * d6;
			if (vb <= 0f && d2 >= 0f && d6 <= 0f)
				return a + ac * (d2 / (d2 - d6));
			float va = d3 * d6 - d5 * d4;
			if (va <= 0f && (d4 - d3) >= 0f && (d5 - d6) >= 0f)
				return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
			float denom = va + vb + vc;
			if (Math.Abs(denom) < Eps)
				return a;
			float v = vb / denom, w = vc / denom;
			return a + ab * v + ac * w;
		}

		// Ray (any direction length) against triangle abc, both faces. t is in units of dir.
		public static bool RayTriangle(Vector3 o, Vector3 dir, Vector3 a, Vector3 b, Vector3 c, out float t)
		{
			t = 0f;
			Vector3 e1 = b - a, e2 = c - a;
			Vector3 pv = Vector3.Cross(dir, e2);
			float det = Vector3.Dot(e1, pv);
			if (Math.Abs(det) < 1e-12f)
				return false;
			float inv = 1f / det;
			Vector3 tv = o - a;
			float u = Vector3.Dot(tv, pv) * inv;
			if (u < 0f || u > 1f)
				return false;
			Vector3 qv = Vector3.Cross(tv, e1);
			float v = Vector3.Dot(dir, qv) * inv;
			if (v < 0f || u + v > 1f)
				return false;
			t = Vector3.Dot(e2, qv) * inv;
			return t >= 0f;
		}

		// Distance between segment p-q and triangle abc, with the closest points.
		public static float SegmentTriangle(Vector3 p, Vector3 q, Vector3 a, Vector3 b, Vector3 c, out Vector3 onSeg, out Vector3 onTri)
		{
			float t;
			if (RayTriangle(p, q - p, a, b, c, out t) && t <= 1f)
			{
				onSeg = onTri = p + (q - p) * t;
				return 0f;
			}
			onSeg = p;
			onTri = ClosestOnTriangle(p, a, b, c);
			float best = (onSeg - onTri).sqrMagnitude;
			Vector3 x = ClosestOnTriangle(q, a, b, c);
			float d = (q - x).sqrMagnitude;
			if (d < best) { best = d; onSeg = q; onTri = x; }
			Edge(p, q, a, b, ref best, ref onSeg, ref onTri);
			Edge(p, q, b, c, ref best, ref onSeg, ref onTri);
			Edge(p, q, c, a, ref best, ref onSeg, ref onTri);
			return (float)Math.Sqrt(best);
		}

		static void Edge(Vector3 p, Vector3 q, Vector3 e0, Vector3 e1, ref float best, ref Vector3 onSeg, ref Vector3 onTri)
		{
			Vector3 c1, c2;
			ClosestSegmentSegment(p, q, e0, e1, out c1, out c2);
			float d = (c1 - c2).sqrMagnitude;
			if (d < best) { best = d; onSeg = c1; onTri = c2; }
		}

		// Entering distance of a ray (dir normalized) into a sphere. A ray starting inside misses.
		public static bool RaySphere(Vector3 o, Vector3 dir, Vector3 center, float r, out float t)
		{
			t = 0f;
			Vector3 oc = o - center;
			float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - r * r;
			if (c <= 0f)
				return false;
			float disc = b * b - c;
			if (disc < 0f)
				return false;
			t = -b - (float)Math.Sqrt(disc);
			return t >= 0f;
		}

		// Entering distance of a ray (dir normalized) into the capsule a-b of radius r, and the normal there.
		public static bool RayCapsule(Vector3 o, Vector3 dir, Vector3 a, Vector3 b, float r, out float t, out Vector3 normal)
		{
			t = float.PositiveInfinity;
			normal = Vector3.zero;
			if ((o - ClosestOnSegment(a, b, o)).sqrMagnitude <= r * r)
				return false;
			float ts;
			if (RaySphere(o, dir, a, r, out ts) && ts < t) { t = ts; normal = (o + dir * ts - a) / r; }
			if (RaySphere(o, dir, b, r, out ts) && ts < t) { t = ts; normal = (o + dir * ts - b) / r; }
			Vector3 ab = b - a;
			float len = ab.magnitude;
			if (len > 1e-6f)
			{
				Vector3 u = ab / len;
				Vector3 w = o - a;
				Vector3 dp = dir - u * Vector3.Dot(dir, u), wp = w - u * Vector3.Dot(w, u);
				float qa = Vector3.Dot(dp, dp), qb = 2f * Vector3.Dot(wp, dp), qc = Vector3.Dot(wp, wp) - r * r;
				float disc = qb * qb - 4f * qa * qc;
				if (qa > Eps && disc >= 0f)
				{
					ts = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
					float s = Vector3.Dot(w + dir * ts, u);
					if (ts >= 0f && s >= 0f && s <= len && ts < t)
					{
						t = ts;
						normal = (o + dir * ts - (a + u * s)) / r;
					}
				}
			}
			return !float.IsPositiveInfinity(t);
		}

		// Ray (any direction length) against an axis-aligned box: entering and leaving t, and the entering axis and side.
		public static bool RayBox(Vector3 o, Vector3 dir, Vector3 min, Vector3 max, float maxT, out float tEnter, out float tExit, out int axis, out float side)
		{
			tEnter = float.NegativeInfinity;
			tExit = float.PositiveInfinity;
			axis = -1;
			side = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i])
						return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tEnter) { tEnter = t1; axis = i; side = s; }
				if (t2 < tExit) tExit = t2;
				if (tEnter > tExit)
					return false;
			}
			return tExit >= 0f && tEnter <= maxT;
		}

		// Whether the ray o + t * d meets the box within t 0..maxT, given inv = 1 / each part of d (infinite
		// where d's part is 0). The quick form for the broad phase.
		public static bool RayMeetsBox(Vector3 o, Vector3 inv, Vector3 min, Vector3 max, float maxT)
		{
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			return Slab(o.x, inv.x, min.x, max.x, ref lo, ref hi) && Slab(o.y, inv.y, min.y, max.y, ref lo, ref hi)
				&& Slab(o.z, inv.z, min.z, max.z, ref lo, ref hi) && hi >= 0f && lo <= maxT;
		}

		static bool Slab(float o, float inv, float min, float max, ref float lo, ref float hi)
		{
			if (float.IsInfinity(inv))
				return o >= min && o <= max;
			float t1 = (min - o) * inv, t2 = (max - o) * inv;
			lo = Math.Max(lo, Math.Min(t1, t2));
			hi = Math.Min(hi, Math.Max(t1, t2));
			return lo <= hi;
		}

		public static Vector3 Inverse(Vector3 d)
		{
			return new Vector3(1f / d.x, 1f / d.y, 1f / d.z);
		}

		public static bool Overlap(Vector3 min1, Vector3 max1, Vector3 min2, Vector3 max2)
		{
			return min1.x <= max2.x && max1.x >= min2.x && min1.y <= max2.y && max1.y >= min2.y && min1.z <= max2.z && max1.z >= min2.z;
		}

		// The box min-max carried through a matrix, as a new axis-aligned box.
		public static void TransformBox(Matrix4x4 m, Vector3 min, Vector3 max, out Vector3 outMin, out Vector3 outMax)
		{
			Vector3 c = m.MultiplyPoint3x4((min + max) * 0.5f);
			Vector3 e = (max - min) * 0.5f;
			Vector3 r = new Vector3(
				Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
				Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
				Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
			outMin = c - r;
			outMax = c + r;
		}

		// Keeps in best the deepest contact of the capsule p-q (radius r) with triangle abc (world space).
		public static void TriangleContact(Vector3 a, Vector3 b, Vector3 c, Vector3 p, Vector3 q, float r, ref Contact best)
		{
			Vector3 onSeg, onTri;
			float d = SegmentTriangle(p, q, a, b, c, out onSeg, out onTri);
			float depth = r - d;
			if (depth <= best.depth)
				return;
			Vector3 n;
			if (d > 1e-6f)
				n = (onSeg - onTri) / d;
			else
			{
				// The segment crosses the triangle: out along the face, on the side of the segment's middle.
				n = Vector3.Cross(b - a, c - a).normalized;
				if (Vector3.Dot(n, (p + q) * 0.5f - onTri) < 0f)
					n = -n;
			}
			best.point = onTri;
			best.normal = n;
			best.depth = depth;
		}

		// Contact of the capsule p-q (radius r) with the capsule a-b (radius ra).
		public static bool CapsuleContact(Vector3 a, Vector3 b, float ra, Vector3 p, Vector3 q, float r, out Contact contact)
		{
			Vector3 onSeg, onOther;
			ClosestSegmentSegment(p, q, a, b, out onSeg, out onOther);
			Vector3 d = onSeg - onOther;
			float dist = d.magnitude;
			contact.depth = r + ra - dist;
			contact.normal = dist > 1e-6f ? d / dist : Vector3.up;
			contact.point = onOther + contact.normal * ra;
			return contact.depth > 0f;
		}
	}
}

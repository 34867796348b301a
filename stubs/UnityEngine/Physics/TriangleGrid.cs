// Stand-in of the Unity engine: a baked MeshCollider's triangles sorted into a grid of cells in the mesh's own
// space, so a ray or a capsule looks only at the triangles of the cells it passes. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal class TriangleGrid
	{
		public readonly Vector3[] vertices;
		public readonly int[] triangles;
		readonly Vector3 m_Min, m_Max, m_Cell;
		readonly int m_NX, m_NY, m_NZ;
		// The triangles (first index into triangles) of cell c are m_Items[m_Start[c] .. m_Start[c + 1]).
		readonly int[] m_Start, m_Items;
		// Marks the triangles already seen by the current query.
		readonly int[] m_Seen;
		int m_Query;

		public TriangleGrid(Vector3[] v, int[] t)
		{
			vertices = v;
			triangles = t;
			int count = t.Length / 3;
			m_Seen = new int[count];
			m_Min = m_Max = v.Length > 0 ? v[0] : Vector3.zero;
			foreach (Vector3 p in v)
			{
				m_Min = Vector3.Min(m_Min, p);
				m_Max = Vector3.Max(m_Max, p);
			}
			// About eight cells along the longest side.
			Vector3 size = m_Max - m_Min;
			float target = Math.Max(Math.Max(size.x, size.y), Math.Max(size.z, 1e-3f)) / 8f;
			m_NX = Math.Max(1, Math.Min(16, (int)Math.Ceiling(size.x / target)));
			m_NY = Math.Max(1, Math.Min(16, (int)Math.Ceiling(size.y / target)));
			m_NZ = Math.Max(1, Math.Min(16, (int)Math.Ceiling(size.z / target)));
			m_Cell = new Vector3(Math.Max(size.x / m_NX, 1e-6f), Math.Max(size.y / m_NY, 1e-6f), Math.Max(size.z / m_NZ, 1e-6f));

			m_Start = new int[m_NX * m_NY * m_NZ + 1];
			List<int> cellOf = new List<int>();
			List<int> itemOf = new List<int>();
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 a = v[t[i]], b = v[t[i + 1]], c = v[t[i + 2]];
				int x0, y0, z0, x1, y1, z1;
				Cells(Vector3.Min(a, Vector3.Min(b, c)), Vector3.Max(a, Vector3.Max(b, c)), out x0, out y0, out z0, out x1, out y1, out z1);
				for (int x = x0; x <= x1; x++)
					for (int y = y0; y <= y1; y++)
						for (int z = z0; z <= z1; z++)
						{
							cellOf.Add(Index(x, y, z));
							itemOf.Add(i);
						}
			}
			foreach (int c in cellOf)
				m_Start[c + 1]++;
			for (int c = 0; c + 1 < m_Start.Length; c++)
				m_Start[c + 1] += m_Start[c];
			m_Items = new int[itemOf.Count];
			int[] fill = (int[])m_Start.Clone();
			for (int k = 0; k < itemOf.Count; k++)
				m_Items[fill[cellOf[k]]++] = itemOf[k];
		}

		int Index(int x, int y, int z) { return (x * m_NY + y) * m_NZ + z; }

		int Cell(float p, float min, float cell, int n) { return Math.Max(0, Math.Min(n - 1, (int)Math.Floor((p - min) / cell))); }

		void Cells(Vector3 lo, Vector3 hi, out int x0, out int y0, out int z0, out int x1, out int y1, out int z1)
		{
			x0 = Cell(lo.x, m_Min.x, m_Cell.x, m_NX);
			y0 = Cell(lo.y, m_Min.y, m_Cell.y, m_NY);
			z0 = Cell(lo.z, m_Min.z, m_Cell.z, m_NZ);
			x1 = Cell(hi.x, m_Min.x, m_Cell.x, m_NX);
			y1 = Cell(hi.y, m_Min.y, m_Cell.y, m_NY);
			z1 = Cell(hi.z, m_Min.z, m_Cell.z, m_NZ);
		}

		// The triangles in the cells that the box lo-hi (mesh space) meets, each once.
		public void Near(Vector3 lo, Vector3 hi, List<int> found)
		{
			found.Clear();
			if (!Geometry.Overlap(lo, hi, m_Min, m_Max))
				return;
			m_Query++;
			int x0, y0, z0, x1, y1, z1;
			Cells(lo, hi, out x0, out y0, out z0, out x1, out y1, out z1);
			for (int x = x0; x <= x1; x++)
				for (int y = y0; y <= y1; y++)
					for (int z = z0; z <= z1; z++)
					{
						int c = Index(x, y, z);
						for (int k = m_Start[c]; k < m_Start[c + 1]; k++)
						{
							int tri = m_Items[k];
							if (m_Seen[tri / 3] == m_Query)
								continue;
							m_Seen[tri / 3] = m_Query;
							found.Add(tri);
						}
					}
		}

		// The nearest front face (clockwise seen from its front) the ray o + d * t meets for t in 0..maxT, walking
		// the cells in the ray's order and stopping once a hit lies inside the cell walked.
		public bool Raycast(Vector3 o, Vector3 d, float maxT, out float best, out int found)
		{
			best = maxT;
			found = -1;
			float tIn, tOut, side;
			int axis;
			if (!Geometry.RayBox(o, d, m_Min, m_Max, maxT, out tIn, out tOut, out axis, out side))
				return false;
			float tEnd = Math.Min(tOut, maxT);
			Vector3 p = o + d * Math.Max(tIn, 0f);
			int[] cell = { Cell(p.x, m_Min.x, m_Cell.x, m_NX), Cell(p.y, m_Min.y, m_Cell.y, m_NY), Cell(p.z, m_Min.z, m_Cell.z, m_NZ) };
			int[] n = { m_NX, m_NY, m_NZ };
			int[] step = new int[3];
			float[] next = new float[3], delta = new float[3];
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					next[i] = delta[i] = float.PositiveInfinity;
					continue;
				}
				step[i] = d[i] > 0f ? 1 : -1;
				float edge = m_Min[i] + (cell[i] + (step[i] > 0 ? 1 : 0)) * m_Cell[i];
				next[i] = (edge - o[i]) / d[i];
				delta[i] = m_Cell[i] / Math.Abs(d[i]);
			}
			m_Query++;
			while (true)
			{
				int c = Index(cell[0], cell[1], cell[2]);
				for (int k = m_Start[c]; k < m_Start[c + 1]; k++)
				{
					int tri = m_Items[k];
					if (m_Seen[tri / 3] == m_Query)
						continue;
					m_Seen[tri / 3] = m_Query;
					Vector3 a = vertices[triangles[tri]], b = vertices[triangles[tri + 1]], e = vertices[triangles[tri + 2]];
					float t;
					if (Vector3.Dot(Vector3.Cross(b - a, e - a), d) < 0f && Geometry.RayTriangle(o, d, a, b, e, out t) && t <= best)
					{
						best = t;
						found = tri;
					}
				}
				int m = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
				if ((found >= 0 && best <= next[m]) || next[m] > tEnd)
					break;
				cell[m] += step[m];
				if (cell[m] < 0 || cell[m] >= n[m])
					break;
				next[m] += delta[m];
			}
			return found >= 0;
		}
	}
}

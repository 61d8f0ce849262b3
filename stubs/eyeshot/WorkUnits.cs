// Stand-in for the Eyeshot CAD library: its work units, the Wavefront OBJ reader and the
// Delaunay triangulation. Written from the program's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot.Translators
{
    // Reads the file's faces into meshes, one for each object or group that has faces.
    public class ReadOBJ : WorkUnit
    {
        private readonly string fileName;

        public ReadOBJ(string fileName)
        {
            this.fileName = fileName;
        }

        public EntityList Entities { get; } = new EntityList();

        public void AddToScene(ViewportLayout viewport)
        {
            viewport.Entities.AddRange(Entities);
        }

        protected internal override void DoWork()
        {
            var all = new List<Point3D>();
            var faces = new List<int[]>();
            foreach (var line in File.ReadLines(fileName))
            {
                var f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                if (f[0] == "v")
                    all.Add(new Point3D(Number(f[1]), Number(f[2]), Number(f[3])));
                else if (f[0] == "o" || f[0] == "g")
                    AddMesh(all, faces);
                else if (f[0] == "f")
                {
                    // "i", "i/t", "i//n" or "i/t/n"; a negative index counts back from the last vertex.
                    var k = f.Skip(1).Select(s => int.Parse(s.Split('/')[0], CultureInfo.InvariantCulture)).Select(i => i < 0 ? all.Count + i : i - 1).ToArray();
                    for (int i = 2; i < k.Length; i++)
                        faces.Add(new[] { k[0], k[i - 1], k[i] });
                }
            }
            AddMesh(all, faces);
        }

        private void AddMesh(List<Point3D> all, List<int[]> faces)
        {
            if (faces.Count == 0)
                return;
            var index = new Dictionary<int, int>();
            var verts = new List<Point3D>();
            var tris = faces.Select(f => f.Select(i =>
            {
                if (!index.TryGetValue(i, out int j))
                {
                    index[i] = j = verts.Count;
                    verts.Add(all[i].Copy());
                }
                return j;
            }).ToArray()).Select(k => new IndexTriangle(k[0], k[1], k[2])).ToList();
            Entities.Add(new Mesh(verts, tris));
            faces.Clear();
        }

        private static double Number(string s) => double.Parse(s, CultureInfo.InvariantCulture);
    }
}

namespace devDept.Eyeshot.Triangulation
{
    // Triangulates the points in XY (each keeps its Z) into a mesh, counter-clockwise seen from +Z.
    public class Delaunay : WorkUnit
    {
        private readonly List<Point3D> points;

        public Delaunay(IList<Point3D> points)
        {
            this.points = points.Select(p => p.Copy()).ToList();
        }

        public Mesh Result { get; private set; }

        // Adds the points one by one into a triangle around them all, each time replacing the
        // triangles whose circumcircle holds the point by a fan from it.
        protected internal override void DoWork()
        {
            int n = points.Count;
            Result = new Mesh();
            if (n == 0)
                return;
            var p = new List<Point3D>(points);
            double x0 = p.Min(q => q.X), x1 = p.Max(q => q.X), y0 = p.Min(q => q.Y), y1 = p.Max(q => q.Y);
            double span = Math.Max(x1 - x0, y1 - y0) + 1, cx = (x0 + x1) / 2, cy = (y0 + y1) / 2;
            p.Add(new Point3D(cx - 20 * span, cy - 10 * span, 0));
            p.Add(new Point3D(cx + 20 * span, cy - 10 * span, 0));
            p.Add(new Point3D(cx, cy + 20 * span, 0));
            var tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                var bad = tris.Where(t => InCircle(p[t[0]], p[t[1]], p[t[2]], p[i])).ToList();
                var edges = bad.SelectMany(t => new[] { (t[0], t[1]), (t[1], t[2]), (t[2], t[0]) }).ToList();
                tris.RemoveAll(bad.Contains);
                foreach (var e in edges)
                    if (!edges.Contains((e.Item2, e.Item1)))
                        tris.Add(new[] { e.Item1, e.Item2, i });
            }
            Result = new Mesh(points, tris.Where(t => t.All(k => k < n)).Select(t => new IndexTriangle(t[0], t[1], t[2])));
        }

        // True when d lies inside the circle through a, b and c by more than the rounding of the
        // determinant, so that a point on the circle (rings of cocircular points) is outside.
        private static bool InCircle(Point3D a, Point3D b, Point3D c, Point3D d)
        {
            double ax = a.X - d.X, ay = a.Y - d.Y, bx = b.X - d.X, by = b.Y - d.Y, cx = c.X - d.X, cy = c.Y - d.Y;
            double la = ax * ax + ay * ay, lb = bx * bx + by * by, lc = cx * cx + cy * cy;
            double det = la * (bx * cy - cx * by) - lb * (ax * cy - cx * ay) + lc * (ax * by - bx * ay);
            double bound = la * (Math.Abs(bx * cy) + Math.Abs(cx * by)) + lb * (Math.Abs(ax * cy) + Math.Abs(cx * ay)) + lc * (Math.Abs(ax * by) + Math.Abs(bx * ay));
            return det > 1e-10 * bound;
        }
    }
}

// Stand-in for the Eyeshot CAD library: the scene's entities (meshes with their cut, section and
// inside test, joints, bars, lines, triangles, paths). Written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public class Entity : IDisposable
    {
        internal int LayerIndex;

        protected Entity(params Point3D[] points)
        {
            Vertices = points.Select(p => p.Copy()).ToArray();
        }

        public object EntityData { get; set; }
        public bool Selected { get; set; }
        public bool Visible { get; set; } = true;
        public colorMethodType ColorMethod { get; set; }
        public Color Color { get; set; } = Color.DimGray;
        public string MaterialName { get; set; }
        public Point3D[] Vertices { get; set; }

        public Point3D BoxMin => Box(Enumerable.Min);
        public Point3D BoxMax => Box(Enumerable.Max);

        public Size3D BoxSize
        {
            get
            {
                Point3D a = BoxMin, b = BoxMax;
                return new Size3D(b.X - a.X, b.Y - a.Y, b.Z - a.Z);
            }
        }

        private Point3D Box(Func<IEnumerable<double>, double> f) => Vertices.Length == 0 ? new Point3D() :
            new Point3D(f(Vertices.Select(p => p.X)), f(Vertices.Select(p => p.Y)), f(Vertices.Select(p => p.Z)));

        public void TransformBy(Transformation t)
        {
            for (int i = 0; i < Vertices.Length; i++)
                Vertices[i] = t.Apply(Vertices[i], 1);
        }

        public object Clone()
        {
            var e = (Entity)MemberwiseClone();
            e.Vertices = Vertices.Select(p => p.Copy()).ToArray();
            return e;
        }

        public void Dispose()
        {
        }
    }

    public class EntityList : List<Entity>
    {
        public void Add(Entity entity, int layerIndex)
        {
            entity.LayerIndex = layerIndex;
            Add(entity);
        }

        public void Add(Entity entity, int layerIndex, Color color)
        {
            entity.Color = color;
            entity.ColorMethod = colorMethodType.byEntity;
            Add(entity, layerIndex);
        }

        public void ClearSelection()
        {
            foreach (var e in this)
                e.Selected = false;
        }

        // Boxes and the plain drawing are worked out when asked for: nothing to rebuild.
        public void Regen()
        {
        }

        public static implicit operator Entity[](EntityList list) => list.ToArray();
    }

    public class Mesh : Entity
    {
        public Mesh()
        {
            Triangles = new IndexTriangle[0];
        }

        internal Mesh(IEnumerable<Point3D> vertices, IEnumerable<IndexTriangle> triangles)
        {
            Vertices = vertices.ToArray();
            Triangles = triangles.ToArray();
        }

        public IndexTriangle[] Triangles { get; set; }
        /// <summary>
        /// These are only stored and nothing here reads them, whereas Eyeshot uses them when
        /// shading and drawing the mesh.
        /// </summary>
        public meshNormalAveragingType NormalAveragingMode { get; set; }
        public double SmoothingAngle { get; set; }
        public meshEdgeStyleType EdgeStyle { get; set; }

        public static Mesh CreateCylinder(double radius, Point3D p0, Point3D p1, int slices) =>
            CreateCone(radius, radius, p0, p1, slices);

        // Closed: the side from the circle of r0 about p0 to the circle of r1 about p1, and both
        // ends; wound counter-clockwise seen from outside.
        public static Mesh CreateCone(double r0, double r1, Point3D p0, Point3D p1, int slices)
        {
            var a = Vector3D.Unit(new Vector3D(p0, p1));
            var u = Vector3D.Unit(Vector3D.Cross(a, Math.Abs(a.Z) < 0.9 ? Vector3D.AxisZ : Vector3D.AxisX));
            var w = Vector3D.Cross(a, u);
            var v = new List<Point3D>();
            var t = new List<IndexTriangle>();
            for (int i = 0; i < slices; i++)
            {
                double c = Math.Cos(2 * Math.PI * i / slices), s = Math.Sin(2 * Math.PI * i / slices);
                v.Add(p0 + r0 * c * u + r0 * s * w);
                v.Add(p1 + r1 * c * u + r1 * s * w);
            }
            int n = v.Count;
            v.Add(p0.Copy());
            v.Add(p1.Copy());
            for (int b = 0; b < n; b += 2)
            {
                int b2 = (b + 2) % n;
                t.Add(new IndexTriangle(b, b2, b2 + 1));
                t.Add(new IndexTriangle(b, b2 + 1, b + 1));
                t.Add(new IndexTriangle(n, b2, b));
                t.Add(new IndexTriangle(n + 1, b + 1, b2 + 1));
            }
            return new Mesh(v, t);
        }

        // Keeps the part behind the plane's normal and closes each cut with a cap, so the piece
        // stays a closed mesh.
        public void CutBy(Plane plane)
        {
            var keep = new List<Point3D[]>();
            foreach (var c in Chain(Slice(plane.DistanceTo, keep)))
            {
                if (c.Count < 4 || c[0] != c[c.Count - 1])
                    continue;
                var m = new Point3D(c.Skip(1).Average(p => p.X), c.Skip(1).Average(p => p.Y), c.Skip(1).Average(p => p.Z));
                for (int i = 1; i < c.Count; i++)
                    keep.Add(new[] { m, c[i - 1], c[i] });
            }
            var index = new Dictionary<Point3D, int>();
            var verts = new List<Point3D>();
            var tris = new List<IndexTriangle>();
            foreach (var tri in keep)
            {
                var k = tri.Select(p =>
                {
                    if (!index.TryGetValue(p, out int i))
                    {
                        index[p] = i = verts.Count;
                        verts.Add(p.Copy());
                    }
                    return i;
                }).ToArray();
                if (k[0] != k[1] && k[1] != k[2] && k[2] != k[0])
                    tris.Add(new IndexTriangle(k[0], k[1], k[2]));
            }
            Vertices = verts.ToArray();
            Triangles = tris.ToArray();
        }

        // The curves where the plane a*x + b*y + c*z + d = 0 meets the mesh; a closed curve ends
        // at its first point.
        public LinearPath[] Section(double[] equation)
        {
            Func<Point3D, double> d = p => equation[0] * p.X + equation[1] * p.Y + equation[2] * p.Z + equation[3];
            return Chain(Slice(d, null)).Select(c => new LinearPath(c)).ToArray();
        }

        // Odd crossings of a ray from the point mean inside.
        public bool IsPointInside(Point3D p)
        {
            var dir = new Vector3D(0.8017, 0.3593, 0.4779);
            return Triangles.Count(t => Segment3D.RayTriangle(p, dir, Vertices[t.V1], Vertices[t.V2], Vertices[t.V3]) > 0) % 2 == 1;
        }

        // For each triangle crossed by the plane, the crossing from where its winding enters the
        // part behind the plane (distance <= 0) to where it leaves it. keep, when given, receives
        // the triangles' parts behind the plane.
        private List<Point3D[]> Slice(Func<Point3D, double> dist, List<Point3D[]> keep)
        {
            var segments = new List<Point3D[]>();
            foreach (var t in Triangles)
            {
                var p = new[] { Vertices[t.V1], Vertices[t.V2], Vertices[t.V3] };
                var d = p.Select(dist).ToArray();
                var poly = new List<Point3D>();
                Point3D entry = null, exit = null;
                for (int i = 0; i < 3; i++)
                {
                    int j = (i + 1) % 3;
                    bool inside = d[i] <= 0;
                    if (inside)
                        poly.Add(p[i]);
                    if (inside == d[j] <= 0)
                        continue;
                    // Always from the inner end, so both triangles of an edge get the same point.
                    int a = inside ? i : j, b = inside ? j : i;
                    double s = d[a] / (d[a] - d[b]);
                    var q = new Point3D(p[a].X + s * (p[b].X - p[a].X), p[a].Y + s * (p[b].Y - p[a].Y), p[a].Z + s * (p[b].Z - p[a].Z));
                    poly.Add(q);
                    if (inside)
                        exit = q;
                    else
                        entry = q;
                }
                if (entry != null && entry != exit)
                    segments.Add(new[] { entry, exit });
                if (keep != null)
                    for (int k = 2; k < poly.Count; k++)
                        keep.Add(new[] { poly[0], poly[k - 1], poly[k] });
            }
            return segments;
        }

        // Joins the segments at their common points into curves, open ones from their ends first;
        // each curve runs the way most of its segments do.
        private static List<List<Point3D>> Chain(List<Point3D[]> segments)
        {
            var at = new Dictionary<Point3D, List<int>>();
            for (int i = 0; i < segments.Count; i++)
                foreach (var p in segments[i])
                {
                    if (!at.TryGetValue(p, out var list))
                        at[p] = list = new List<int>();
                    list.Add(i);
                }
            var used = new bool[segments.Count];
            var curves = new List<List<Point3D>>();
            var starts = at.Where(e => e.Value.Count == 1).Select(e => e.Key).Concat(segments.Select(s => s[0])).ToList();
            foreach (var start in starts)
            {
                var cur = start;
                var c = new List<Point3D> { cur };
                int forward = 0;
                for (int k; (k = at[cur].FindIndex(i => !used[i])) >= 0; c.Add(cur))
                {
                    var s = segments[at[cur][k]];
                    used[at[cur][k]] = true;
                    forward += s[0] == cur ? 1 : -1;
                    cur = s[0] == cur ? s[1] : s[0];
                }
                if (c.Count < 2)
                    continue;
                if (forward < 0)
                    c.Reverse();
                curves.Add(c);
            }
            return curves;
        }
    }

    public class Joint : Entity
    {
        public Joint(double x, double y, double z, double radius, int slices) : this(new Point3D(x, y, z), radius, slices)
        {
        }

        /// <summary>
        /// Radius and slices are ignored and only the centre is kept as a vertex, so the box is
        /// that single point; Eyeshot's Joint is a sphere mesh of the given radius.
        /// </summary>
        public Joint(Point3D center, double radius, int slices = 1) : base(center)
        {
        }
    }

    public class Bar : Entity
    {
        public Bar(double x1, double y1, double z1, double x2, double y2, double z2, double radius, int slices)
            : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2), radius, slices)
        {
        }

        /// <summary>
        /// Only the two end points are kept; radius and slices are ignored, so the box lacks the
        /// radius, whereas Eyeshot's Bar is a cylinder mesh around the segment.
        /// </summary>
        public Bar(Point3D p1, Point3D p2, double radius, int slices) : base(p1, p2)
        {
        }
    }

    public class Line : Entity
    {
        public Line(Point3D p1, Point3D p2) : base(p1, p2)
        {
        }
    }

    public class Triangle : Entity
    {
        public Triangle(Point3D p1, Point3D p2, Point3D p3) : base(p1, p2, p3)
        {
        }

        public static double Area(Point3D p1, Point3D p2, Point3D p3)
        {
            var n = Vector3D.Cross(new Vector3D(p1, p2), new Vector3D(p1, p3));
            return Math.Sqrt(Vector3D.Dot(n, n)) / 2;
        }
    }

    // A polyline through its vertices.
    public class LinearPath : Entity
    {
        internal LinearPath(IEnumerable<Point3D> points) : base(points.ToArray())
        {
        }

        public double Length()
        {
            double l = 0;
            for (int i = 1; i < Vertices.Length; i++)
                l += Vertices[i - 1].DistanceTo(Vertices[i]);
            return l;
        }

        // Points along the path from its start, step apart as measured along it.
        public Point3D[] GetPointsByLength(double step)
        {
            var r = new List<Point3D>();
            double next = 0, run = 0;
            for (int i = 1; i < Vertices.Length; i++)
            {
                Point3D a = Vertices[i - 1], b = Vertices[i];
                double l = a.DistanceTo(b);
                for (; l > 0 && next <= run + l; next += step)
                {
                    double s = (next - run) / l;
                    r.Add(new Point3D(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y), a.Z + s * (b.Z - a.Z)));
                }
                run += l;
            }
            return r.ToArray();
        }
    }

    public class PointRGB : Point3D
    {
        public PointRGB(double x, double y, double z, byte red, byte green, byte blue) : base(x, y, z)
        {
            Color = Color.FromArgb(red, green, blue);
        }

        public Color Color { get; }
    }
}

// Stand-in for the Eyeshot CAD library: its geometry (points, vectors, planes, segments,
// transformations, index triangles, mesh volume). Written from the program's calls.
using System;

namespace devDept.Geometry
{
    public class Point3D
    {
        public Point3D()
        {
        }

        public Point3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static double Distance(Point3D a, Point3D b) => Math.Sqrt(DistanceSquared(a, b));

        public static double DistanceSquared(Point3D a, Point3D b) =>
            (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z);

        public double DistanceTo(Point3D p) => Distance(this, p);

        public void TransformBy(Transformation t)
        {
            var p = t.Apply(this, 1);
            X = p.X; Y = p.Y; Z = p.Z;
        }

        internal Point3D Copy() => new Point3D(X, Y, Z);

        public static Point3D operator +(Point3D p, Vector3D v) => new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3D operator -(Point3D p, Vector3D v) => new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);

        // Points compare by value.
        public static bool operator ==(Point3D a, Point3D b) =>
            ReferenceEquals(a, b) || !(a is null) && !(b is null) && a.X == b.X && a.Y == b.Y && a.Z == b.Z;

        public static bool operator !=(Point3D a, Point3D b) => !(a == b);

        public override bool Equals(object o) => o is Point3D p && this == p;

        // 0 and -0 are equal, so both hash alike.
        public override int GetHashCode() => (X == 0 ? 0 : X, Y == 0 ? 0 : Y, Z == 0 ? 0 : Z).GetHashCode();
    }

    public class Vector3D
    {
        public Vector3D()
        {
        }

        public Vector3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        // The direction from one point to the other.
        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        // a - b
        public static Vector3D Subtract(Point3D a, Point3D b) => new Vector3D(b, a);

        public void Normalize()
        {
            double l = Math.Sqrt(Dot(this, this));
            if (l > 0)
            {
                X /= l; Y /= l; Z /= l;
            }
        }

        // A vector turns with the transformation but does not move.
        public void TransformBy(Transformation t)
        {
            var p = t.Apply(new Point3D(X, Y, Z), 0);
            X = p.X; Y = p.Y; Z = p.Z;
        }

        public static Vector3D operator *(double s, Vector3D v) => new Vector3D(s * v.X, s * v.Y, s * v.Z);
        public static Vector3D operator *(Vector3D v, double s) => s * v;

        internal static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        internal static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        internal static Vector3D Unit(Vector3D v)
        {
            var u = new Vector3D(v.X, v.Y, v.Z);
            u.Normalize();
            return u;
        }

        internal double this[int k] => k == 0 ? X : k == 1 ? Y : Z;
    }

    public class Size3D
    {
        internal Size3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Diagonal => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    public enum planeIntersectionType { Intersecting, Parallel, Coincident }

    // A plane with its frame: origin, X and Y in the plane, Z its normal.
    public class Plane
    {
        internal Point3D Origin = new Point3D();
        internal Vector3D AxisX = Vector3D.AxisX, AxisY = Vector3D.AxisY, AxisZ = Vector3D.AxisZ;

        public Plane()
        {
        }

        public Plane(Point3D p1, Point3D p2, Point3D p3)
        {
            CreateFromPoints(p1, p2, p3);
        }

        // Origin p1, X towards p2, normal by the right hand from p1-p2 to p1-p3.
        public void CreateFromPoints(Point3D p1, Point3D p2, Point3D p3)
        {
            Origin = p1.Copy();
            AxisX = Vector3D.Unit(new Vector3D(p1, p2));
            AxisZ = Vector3D.Unit(Vector3D.Cross(AxisX, new Vector3D(p1, p3)));
            AxisY = Vector3D.Cross(AxisZ, AxisX);
        }

        public void Flip()
        {
            AxisY = -1 * AxisY;
            AxisZ = -1 * AxisZ;
        }

        // a, b, c, d of a*x + b*y + c*z + d = 0, (a, b, c) the unit normal.
        public double[] Equation => new[] { AxisZ.X, AxisZ.Y, AxisZ.Z, -Vector3D.Dot(AxisZ, new Vector3D(new Point3D(), Origin)) };

        // Signed: positive on the normal's side.
        public double DistanceTo(Point3D p) => Vector3D.Dot(AxisZ, new Vector3D(Origin, p));

        public Point3D ClosestPointTo(Point3D p, ref double u, ref double v)
        {
            var d = new Vector3D(Origin, p);
            u = Vector3D.Dot(d, AxisX);
            v = Vector3D.Dot(d, AxisY);
            return PointAt(u, v);
        }

        public Point3D PointAt(double u, double v) => Origin + u * AxisX + v * AxisY;

        public static planeIntersectionType Intersection(Plane a, Plane b, ref Segment3D line)
        {
            var d = Vector3D.Cross(a.AxisZ, b.AxisZ);
            double dd = Vector3D.Dot(d, d);
            if (dd < 1e-18)
                return Math.Abs(a.DistanceTo(b.Origin)) < 1e-9 ? planeIntersectionType.Coincident : planeIntersectionType.Parallel;
            double k = Vector3D.Dot(a.AxisZ, b.AxisZ);
            double h1 = Vector3D.Dot(a.AxisZ, new Vector3D(new Point3D(), a.Origin));
            double h2 = Vector3D.Dot(b.AxisZ, new Vector3D(new Point3D(), b.Origin));
            var p = new Point3D() + ((h1 - h2 * k) / dd) * a.AxisZ + ((h2 - h1 * k) / dd) * b.AxisZ;
            line = new Segment3D(p, p + Vector3D.Unit(d));
            return planeIntersectionType.Intersecting;
        }
    }

    public class Segment3D
    {
        public Segment3D() : this(new Point3D(), new Point3D())
        {
        }

        public Segment3D(Point3D p0, Point3D p1)
        {
            P0 = p0; P1 = p1;
        }

        public Point3D P0 { get; set; }
        public Point3D P1 { get; set; }

        // Where the segment meets the triangle (edges included).
        public bool IntersectWith(Point3D a, Point3D b, Point3D c, ref Point3D point)
        {
            var d = new Vector3D(P0, P1);
            double t = RayTriangle(P0, d, a, b, c);
            if (!(t >= 0 && t <= 1))
                return false;
            point = P0 + t * d;
            return true;
        }

        // The parameter t of o + t*d on the triangle, NaN when the line misses it.
        internal static double RayTriangle(Point3D o, Vector3D d, Point3D a, Point3D b, Point3D c)
        {
            Vector3D e1 = new Vector3D(a, b), e2 = new Vector3D(a, c), s = new Vector3D(a, o);
            var pv = Vector3D.Cross(d, e2);
            double det = Vector3D.Dot(e1, pv);
            if (det == 0)
                return double.NaN;
            double u = Vector3D.Dot(s, pv) / det;
            var qv = Vector3D.Cross(s, e1);
            double v = Vector3D.Dot(d, qv) / det;
            return u < 0 || v < 0 || u + v > 1 ? double.NaN : Vector3D.Dot(e2, qv) / det;
        }
    }

    // Each call sets the transformation anew (it does not compose with the previous one).
    public class Transformation
    {
        private double[] m = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 }; // 3 rows of 4

        public void Translation(double dx, double dy, double dz)
        {
            m = new double[] { 1, 0, 0, dx, 0, 1, 0, dy, 0, 0, 1, dz };
        }

        // Angle in radians, right hand about the axis.
        public void Rotation(double angle, Vector3D axis)
        {
            Rotation(angle, axis, new Point3D());
        }

        public void Rotation(double angle, Vector3D axis, Point3D center)
        {
            var a = Vector3D.Unit(axis);
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            m = new double[] {
                t * a.X * a.X + c, t * a.X * a.Y - s * a.Z, t * a.X * a.Z + s * a.Y, 0,
                t * a.X * a.Y + s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z - s * a.X, 0,
                t * a.X * a.Z - s * a.Y, t * a.Y * a.Z + s * a.X, t * a.Z * a.Z + c, 0 };
            var r = Apply(center, 0);
            m[3] = center.X - r.X; m[7] = center.Y - r.Y; m[11] = center.Z - r.Z;
        }

        // Turns the frame of one plane onto the frame of the other (no move of origin).
        public void Rotation(Plane from, Plane to)
        {
            Vector3D[] f = { from.AxisX, from.AxisY, from.AxisZ }, g = { to.AxisX, to.AxisY, to.AxisZ };
            m = new double[12];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    for (int i = 0; i < 3; i++)
                        m[4 * r + c] += g[i][r] * f[i][c];
        }

        // w = 1 for a point, 0 for a direction.
        internal Point3D Apply(Point3D p, double w) => new Point3D(
            m[0] * p.X + m[1] * p.Y + m[2] * p.Z + w * m[3],
            m[4] * p.X + m[5] * p.Y + m[6] * p.Z + w * m[7],
            m[8] * p.X + m[9] * p.Y + m[10] * p.Z + w * m[11]);
    }

    public class IndexTriangle
    {
        public IndexTriangle(int v1, int v2, int v3)
        {
            V1 = v1; V2 = v2; V3 = v3;
        }

        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }
    }

    public class SmoothTriangle : IndexTriangle
    {
        public SmoothTriangle(int v1, int v2, int v3) : base(v1, v2, v3)
        {
        }
    }

    public static class Utility
    {
        // Whether (px, py) lies in the triangle a, b, c (edges included), either winding.
        public static bool PointInTriangle(double px, double py, double ax, double ay, double bx, double by, double cx, double cy)
        {
            double s1 = (bx - ax) * (py - ay) - (by - ay) * (px - ax);
            double s2 = (cx - bx) * (py - by) - (cy - by) * (px - bx);
            double s3 = (ax - cx) * (py - cy) - (ay - cy) * (px - cx);
            return s1 >= 0 && s2 >= 0 && s3 >= 0 || s1 <= 0 && s2 <= 0 && s3 <= 0;
        }
    }

    // The signed volume of a closed triangle mesh: positive when its triangles wind
    // counter-clockwise seen from outside.
    public class VolumeProperties
    {
        public VolumeProperties(Point3D[] vertices, IndexTriangle[] triangles)
        {
            if (triangles.Length == 0)
                return;
            var o = vertices[triangles[0].V1];
            foreach (var t in triangles)
            {
                Vector3D a = new Vector3D(o, vertices[t.V1]), b = new Vector3D(o, vertices[t.V2]), c = new Vector3D(o, vertices[t.V3]);
                Volume += Vector3D.Dot(a, Vector3D.Cross(b, c)) / 6;
            }
        }

        public double Volume { get; }
    }

    // Named by the program's using aliases only.
    public class Point2D
    {
    }

    /// <summary>
    /// An empty class in this stub, with no coordinates or members, unlike the Eyeshot Vector2D,
    /// which holds X and Y components.
    /// </summary>
    public class Vector2D
    {
    }

    public class Rectangle
    {
    }
}

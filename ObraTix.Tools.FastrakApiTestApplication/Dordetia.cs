using System;
using System.Collections.Generic;

namespace Dordetia
{
    /// <summary>
    /// A plain point of a measured cut or of a crown triangle.
    /// </summary>
    public class Point3D
    {
        public Point3D()
        {
        }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    /// <summary>
    /// A measured point with the values the analyses attach to it.
    /// </summary>
    public class FullMeasuredPoint
    {
        /// <param name="layer">The point's layer (grid column 1); nothing reads it back.</param>
        public FullMeasuredPoint(int id, int layer, double x, double y, double z)
        {
            ID = id;
            X = x;
            Y = y;
            Z = z;
        }

        public int ID { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double azimuth { get; set; }
        public int AmountOfCamerasSeeIt { get; set; }
        public string Caption { get; set; }
        public double yaw { get; set; }
        public double pitch { get; set; }
        public double roll { get; set; }
    }

    /// <summary>
    /// Measures of crown triangles and of horizontal stem cuts. A cut is a closed polygon whose
    /// points come in order around it; its measures are taken in the XY plane.
    /// </summary>
    public class Calculator
    {
        /// <summary>
        /// Area of the triangle pqr in space: half the length of the cross product of two edges.
        /// </summary>
        public double AreaOfTriangle(Point3D p, Point3D q, Point3D r)
        {
            double ux = q.X - p.X, uy = q.Y - p.Y, uz = q.Z - p.Z;
            double vx = r.X - p.X, vy = r.Y - p.Y, vz = r.Z - p.Z;
            double cx = uy * vz - uz * vy;
            double cy = uz * vx - ux * vz;
            double cz = ux * vy - uy * vx;
            return Math.Sqrt(cx * cx + cy * cy + cz * cz) / 2;
        }

        /// <summary>
        /// Area enclosed by the cut (shoelace formula), whichever way round its points run.
        /// </summary>
        public double AreaOfPolygon(List<Point3D> vertices)
        {
            double twiceArea = 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3D a = vertices[i];
                Point3D b = vertices[(i + 1) % vertices.Count];
                twiceArea += a.X * b.Y - b.X * a.Y;
            }
            return Math.Abs(twiceArea) / 2;
        }

        /// <summary>
        /// Length of the cut's outline, the closing edge from the last point to the first included.
        /// </summary>
        public double PerimeterOfPolygon(List<Point3D> vertices)
        {
            double perimeter = 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3D a = vertices[i];
                Point3D b = vertices[(i + 1) % vertices.Count];
                perimeter += Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
            }
            return perimeter;
        }

        /// <summary>
        /// Direction of the largest Feret (caliper) diameter as an azimuth in degrees, from +Y
        /// toward +X, in [0, 180). Example: a cut longest along X gives 90.
        /// </summary>
        public double FeretDiameterAngle(List<Point3D> vertices)
        {
            List<Point3D> hull = ConvexHull(vertices);
            Point3D a = null, b = null;
            double largest = -1;
            for (int i = 0; i < hull.Count; i++)
            {
                for (int j = i + 1; j < hull.Count; j++)
                {
                    double d = DistanceXY(hull[i], hull[j]);
                    if (d > largest)
                    {
                        largest = d;
                        a = hull[i];
                        b = hull[j];
                    }
                }
            }
            if (a == null)
            {
                return 0;
            }
            double angle = Math.Atan2(b.X - a.X, b.Y - a.Y) * 180 / Math.PI;
            if (angle < 0)
            {
                angle += 180;
            }
            return angle >= 180 ? angle - 180 : angle;
        }

        /// <summary>
        /// Smallest Feret diameter over largest, in [0, 1]: 1 for a circle, 0.5 for a 2 by 1
        /// ellipse.
        /// </summary>
        public double FeretDiameterRatio(List<Point3D> vertices)
        {
            List<Point3D> hull = ConvexHull(vertices);
            double largest = 0;
            for (int i = 0; i < hull.Count; i++)
            {
                for (int j = i + 1; j < hull.Count; j++)
                {
                    largest = Math.Max(largest, DistanceXY(hull[i], hull[j]));
                }
            }
            return FeretDiameterSmall(vertices) / largest;
        }

        /// <summary>
        /// Smallest Feret diameter: the narrowest width between two parallel lines that enclose
        /// the cut. One of the lines always lies along an edge of the convex hull.
        /// </summary>
        public double FeretDiameterSmall(List<Point3D> vertices)
        {
            List<Point3D> hull = ConvexHull(vertices);
            if (hull.Count < 3)
            {
                return 0;
            }
            double smallest = double.MaxValue;
            for (int i = 0; i < hull.Count; i++)
            {
                Point3D a = hull[i];
                Point3D b = hull[(i + 1) % hull.Count];
                double length = DistanceXY(a, b);
                double width = 0;
                foreach (Point3D p in hull)
                {
                    width = Math.Max(width, Math.Abs(Cross(a, b, p)) / length);
                }
                smallest = Math.Min(smallest, width);
            }
            return smallest;
        }

        private static double DistanceXY(Point3D a, Point3D b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        // Twice the signed area of the triangle abc in XY: positive when c lies left of a to b.
        private static double Cross(Point3D a, Point3D b, Point3D c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        // Convex hull in XY, counterclockwise, without repeated or collinear points (monotone
        // chain).
        private static List<Point3D> ConvexHull(List<Point3D> vertices)
        {
            List<Point3D> sorted = new List<Point3D>(vertices);
            sorted.Sort((p, q) => p.X != q.X ? p.X.CompareTo(q.X) : p.Y.CompareTo(q.Y));
            List<Point3D> hull = new List<Point3D>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (Point3D p in sorted)
                {
                    while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                    {
                        hull.RemoveAt(hull.Count - 1);
                    }
                    hull.Add(p);
                }
                // The last point of each chain starts the other one.
                hull.RemoveAt(hull.Count - 1);
                sorted.Reverse();
            }
            return hull;
        }
    }
}

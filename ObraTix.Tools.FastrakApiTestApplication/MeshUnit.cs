using System.Collections.Generic;
using devDept.Geometry;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// One trial pose of the tilt search: the points to score, the mesh as lists, and one slot of
    /// summed distances per worker. Each block scores its share of VerticalPoints into its slot.
    /// The 8-worker set block1 to block8 fills slots 0 to 7, the 4-worker set block5 to block8
    /// fills slots 0 to 3. Every share holds half points and the last one also the remainder.
    /// </summary>
    public class MeshUnit
    {
        public List<Point3D> VerticalPoints { get; set; }
        public List<Point3D> VerticesList { get; set; }
        public List<IndexTriangle> MeshTriangles { get; set; }
        public double[] Distances { get; set; }
        public double[] SquaredDistances { get; set; }
        public int half { get; set; }

        public void block1() => Score(0);
        public void block2() => Score(1);
        public void block3() => Score(2);
        public void block4() => Score(3);
        public void block5() => Score(Distances.Length - 4);
        public void block6() => Score(Distances.Length - 3);
        public void block7() => Score(Distances.Length - 2);
        public void block8() => Score(Distances.Length - 1);

        private void Score(int slot)
        {
            ScoreShare(VerticalPoints, VerticesList, MeshTriangles, half, Distances, SquaredDistances, slot);
        }

        /// <summary>
        /// Sums the distances of share number slot of points to the mesh into that slot of the
        /// arrays, which hold one slot per share. The last share takes the remainder.
        /// </summary>
        internal static void ScoreShare(List<Point3D> points, List<Point3D> vertices, List<IndexTriangle> triangles, int half, double[] distances, double[] squaredDistances, int slot)
        {
            int end = slot == distances.Length - 1 ? points.Count : (slot + 1) * half;
            FormMain.threaderB(points, vertices, triangles, slot * half, end, out distances[slot], out squaredDistances[slot]);
        }
    }
}

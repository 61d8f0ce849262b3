using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using devDept.Geometry;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        // What the grid and the view hold; the loaders set these.
        private bool WorkingWithPoints;
        private bool WorkingWithCylinder;
        private bool WorkingWithObjects;
        // Set once cylinder or point data has been loaded.
        private bool CylinderData;
        private bool PointData;
        // The layer RedrawPoints shows; 0 shows them all.
        private int LayerToShow;
        // The stylus moves the mouse pointer instead of recording points.
        private bool PointerOn;
        // Roll of the last recorded axis sample.
        private double PreviousRotation;
        // The last selection started in the point grid (dataGridView1) or the cylinder grid
        // (dataGridView2) rather than in the view.
        private bool SelectingFromGrid;
        private bool SelectingFromGrid2;
        // The "Vertical" points above Z 30 that the translation search scores.
        private List<Point3D> VerticalPoints;

        // Pointer mode clicks: 6 is left button down and up at the cursor.
        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, int dwExtraInfo);

        #region Workers of compareModelWithPoints (c = 8 and c = 4): stem chunk k into slot k - 1

        private void Trabalhador1() => ScoreStemChunk(0);
        private void Trabalhador2() => ScoreStemChunk(1);
        private void Trabalhador3() => ScoreStemChunk(2);
        private void Trabalhador4() => ScoreStemChunk(3);
        private void Trabalhador5() => ScoreStemChunk(4);
        private void Trabalhador6() => ScoreStemChunk(5);
        private void Trabalhador7() => ScoreStemChunk(6);
        private void Trabalhador8() => ScoreStemChunk(7);
        private void Trabalhador4331() => ScoreStemChunk(0);
        private void Trabalhador4332() => ScoreStemChunk(1);
        private void Trabalhador4333() => ScoreStemChunk(2);
        private void Trabalhador4334() => ScoreStemChunk(3);

        // Chunks hold half stem points each; the last one also takes the remainder.
        private void ScoreStemChunk(int slot)
        {
            int end = slot == Distances.Length - 1 ? PointsOnStem : (slot + 1) * half;
            ScoreStemRange(slot, slot * half, end, VerticesList, MeshTriangles, Distances, SquaredDistances);
        }

        #endregion

        #region Workers of compareModelMacro: stem points [start, end) into slot k - 1

        private void Thr1(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(0, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr2(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(1, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr3(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(2, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr4(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(3, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr5(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(4, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr6(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(5, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr7(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(6, start, end, verticesList, meshTriangles, distances, squaredDistances);
        private void Thr8(int start, int end, int pointsOnStem, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, ref double[] distances, ref double[] squaredDistances) => ScoreStemRange(7, start, end, verticesList, meshTriangles, distances, squaredDistances);

        #endregion

        // Mean distances of the stem points [start, end) to the mesh go into the slot; their
        // errors join errVal, which all workers share.
        private void ScoreStemRange(int slot, int start, int end, List<Point3D> verticesList, List<IndexTriangle> meshTriangles, double[] distances, double[] squaredDistances)
        {
            List<ErrorValue> errors = new List<ErrorValue>();
            threaderA(verticesList, meshTriangles, start, end, out distances[slot], out squaredDistances[slot], errors);
            lock (errVal)
            {
                errVal.AddRange(errors);
            }
        }

        #region Workers of adjustToPointsTranslate (8 and 4 workers): share k of VerticalPoints into slot k - 1

        private void PointToMesh18() => ScoreVerticalShare(0);
        private void PointToMesh28() => ScoreVerticalShare(1);
        private void PointToMesh38() => ScoreVerticalShare(2);
        private void PointToMesh48() => ScoreVerticalShare(3);
        private void PointToMesh58() => ScoreVerticalShare(4);
        private void PointToMesh68() => ScoreVerticalShare(5);
        private void PointToMesh78() => ScoreVerticalShare(6);
        private void PointToMesh88() => ScoreVerticalShare(7);
        private void PointToMesh14() => ScoreVerticalShare(0);
        private void PointToMesh24() => ScoreVerticalShare(1);
        private void PointToMesh34() => ScoreVerticalShare(2);
        private void PointToMesh44() => ScoreVerticalShare(3);

        private void ScoreVerticalShare(int slot)
        {
            MeshUnit.ScoreShare(VerticalPoints, VerticesList, MeshTriangles, half, Distances, SquaredDistances, slot);
        }

        #endregion
    }
}

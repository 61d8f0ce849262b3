/*
 * Fits the mesh entities in the viewport to measured points by trying small rotations about the X
 * and Y axes. Both menu handlers read labelled coordinates from the first table of ds. The mean of
 * the rows labelled with "point" becomes the centre of rotation, and "Vertical" rows above Z 30
 * become the points to fit. For each pair of candidate angles, every Mesh is rotated and its
 * vertices and triangles are copied into a MeshUnit. Four or eight worker threads read that
 * MeshUnit through its block methods, their Distances are summed, and the mesh is rotated back.
 * The pair with the lowest summed distance is shown and applied to every Mesh, and the second
 * handler repeats the search with a range and step ten times smaller, starting from the meshes'
 * current pose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using log4net;
using log4net.Config;
using log4net.Layout;
using log4net.Appender;
using log4net.Core;
using ObraTix.Polhemus.Fastrak;
using Mesh = devDept.Eyeshot.Entities.Mesh;
using Point = System.Drawing.Point;
using Point3D = devDept.Geometry.Point3D;
using Rectangle = devDept.Geometry.Rectangle;
using Vector2D = devDept.Geometry.Vector2D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Coarse search that tries angle pairs from -0.05 to 0.05 in steps of 0.01 about the X and
        /// Y axes through the centroid, then leaves each Mesh rotated by the best pair. It runs
        /// wholly on the UI thread, which waits on the workers with Join, so the form does not
        /// respond until the search ends.
        /// </summary>
        private void adjustToPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses four workers unless the machine reports at least eight processors, in which
            // case it uses eight; a machine with fewer than four processors still gets four.
            int nrThreads = 4;
            if (Environment.ProcessorCount >= 4)
                nrThreads = 4;
            if (Environment.ProcessorCount >= 8)
                nrThreads = 8;
            List<Point3D> verticesonStem = new List<Point3D>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The match is case-sensitive, so a label such as "endpoint" counts but "Point"
                // does not; these rows only set the rotation centre and are not fitted.
                if (ds.Tables[0].Rows[i][8].ToString().Contains("point"))
                {
                    Point3D tPoint = new Point3D();
                    tPoint.X = Convert.ToDouble(ds.Tables[0].Rows[i][2]);
                    tPoint.Y = Convert.ToDouble(ds.Tables[0].Rows[i][3]);
                    tPoint.Z = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                    verticesonStem.Add(tPoint);
                }
            }
            double xTemp = 0, yTemp = 0, zTemp = 0;
            foreach (Point3D ptemp in verticesonStem)
            {
                xTemp = xTemp + ptemp.X;
                yTemp = yTemp + ptemp.Y;
                zTemp = zTemp + ptemp.Z;
            }
            // With no "point" rows there is no rotation centre, and the meshes are left as they are.
            if (verticesonStem.Count == 0)
                return;
            // Takes the mean of the labelled points: for example, (0,0,0), (2,0,4) and (4,6,2) sum
            // to (6,6,6) and give a centroid of (2,2,2). The count is above zero here, so the
            // division is defined.
            xTemp = xTemp / verticesonStem.Count;
            yTemp = yTemp / verticesonStem.Count;
            zTemp = zTemp / verticesonStem.Count;
            Point3D centroidPoint = new Point3D(xTemp, yTemp, zTemp);

            // Only rows labelled exactly "Vertical" are targets of the fit, and of those only
            // points with Z above 30 are kept, so a row at Z 30 itself is dropped.
            List<Point3D> VerticalPoints = new List<Point3D>();
            int PointsOnStem = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i][8].ToString() == "Vertical")
                {
                    PointsOnStem++;
                    Point3D temp = new Point3D();
                    temp.X = Convert.ToDouble(ds.Tables[0].Rows[i][2]);
                    temp.Y = Convert.ToDouble(ds.Tables[0].Rows[i][3]);
                    temp.Z = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                    if (temp.Z > 30)
                        VerticalPoints.Add(temp);
                }
            }
            // PointsOnStem ends as the number of kept points, not the number of "Vertical" rows
            // counted in the loop.
            PointsOnStem = VerticalPoints.Count;


            // Both best errors start at Double.MaxValue, so the first evaluated total is accepted.
            // If no Mesh exists they stay there, and both best angles stay 0.
            double bestErrorX = Double.MaxValue, minrotationX = 0, bestErrorY = Double.MaxValue, minrotationY = 0;
            // The angles j and k each run from -0.05 upward by repeated addition of 0.01, which
            // gives about eleven values per axis and about 121 pairs. Rounding in those sums
            // decides whether the end value 0.05 itself is tried.
            for (double j = -0.05; j <= 0.05; j = j + 0.01)
            {
                for (double k = -0.05; k <= 0.05; k = k + 0.01)
                {
                    // Each Mesh is scored on its own for each pair. With several meshes, the best
                    // pair is therefore the one where any single mesh scored lowest, not the one
                    // with the lowest sum over all meshes.
                    foreach (Entity tempEntity in singleViewportLayout1.Entities)
                    {
                        // This is an exact type check, so entities of types derived from Mesh are
                        // neither scored nor rotated, and neither are any other entities.
                        if (tempEntity.GetType() == typeof(Mesh))
                        {
                            #region All points Thread Stuff
                            #region Thread Implementation
                            ThreadStart ts1 = null;
                            ThreadStart ts2 = null;
                            ThreadStart ts3 = null;
                            ThreadStart ts4 = null;
                            ThreadStart ts5 = null;
                            ThreadStart ts6 = null;
                            ThreadStart ts7 = null;
                            ThreadStart ts8 = null;
                            #endregion
                            // A fresh MeshUnit for each mesh and pair carries the inputs that the
                            // block methods read and the arrays they fill; its VerticalPoints
                            // refers to the same list built above.
                            MeshUnit myMU = new MeshUnit();
                            myMU.VerticalPoints = VerticalPoints;
                            Transformation xRot = new Transformation();
                            Transformation yRot = new Transformation();
                            // The X rotation is applied before Y, both about the centroid. The
                            // order matters because rotations about different axes do not commute,
                            // and the undo below has to reverse it.
                            xRot.Rotation(j, Vector3D.AxisX, centroidPoint);
                            yRot.Rotation(k, Vector3D.AxisY, centroidPoint);
                            // TransformBy changes the live entity in the viewport, so the mesh
                            // stays moved while it is scored and has to be rotated back before the
                            // next pair is tried.
                            tempEntity.TransformBy(xRot);
                            tempEntity.TransformBy(yRot);
                            // Vertices are read after the rotation, so the workers see the
                            // candidate pose rather than the starting one.
                            myMU.VerticesList = new List<Point3D>();
                            myMU.MeshTriangles = new List<IndexTriangle>();
                            foreach (var verticesC in tempEntity.Vertices)
                            {
                                myMU.VerticesList.Add(verticesC);
                            }
                            // Triangles are read from a clone of the mesh, and the clone is
                            // disposed as soon as its triangles have been copied into
                            // MeshTriangles.
                            Mesh tempMesh = ((Mesh)tempEntity).Clone() as Mesh;
                            foreach (var triangleSurface in tempMesh.Triangles)
                            {
                                myMU.MeshTriangles.Add(triangleSurface);
                            }
                            tempMesh.Dispose();
                            // Each worker gets one slot for its distance and one for its squared
                            // distance, and both arrays start at zero.
                            myMU.Distances = new double[nrThreads];
                            myMU.SquaredDistances = new double[nrThreads];
                            // half is the vertical point count divided by the worker count and
                            // rounded down: 50 points with 8 workers give 6, and with 4 workers
                            // give 12. With fewer points than workers, half is 0.
                            myMU.half = (int)Math.Floor((double)VerticalPoints.Count / nrThreads);
                    
                            double totalDistance = 0;
                            double totalSquaredDistances = 0;
                   
                            // With eight workers, block1 to block8 each run on their own thread.
                            // All eight are started before any is joined, so they run at the same
                            // time, and all eight slots are summed once every thread has ended.
                            if (nrThreads == 8)
                            {
                                #region Thread 1
                                if (ts1 == null)
                                    ts1 = new ThreadStart(myMU.block1);
                                Thread subThread1 = new Thread(ts1);
                                subThread1.Start();
                                #endregion
                                #region Thread 2
                                if (ts2 == null)
                                    ts2 = new ThreadStart(myMU.block2);
                                Thread subThread2 = new Thread(ts2);
                                subThread2.Start();
                                #endregion
                                #region Thread 3
                                if (ts3 == null)
                                    ts3 = new ThreadStart(myMU.block3);
                                Thread subThread3 = new Thread(ts3);
                                subThread3.Start();
                                #endregion
                                #region Thread 4
                                if (ts4 == null)
                                    ts4 = new ThreadStart(myMU.block4);
                                Thread subThread4 = new Thread(ts4);
                                subThread4.Start();
                                #endregion
                                #region Thread 5
                                if (ts5 == null)
                                    ts5 = new ThreadStart(myMU.block5);
                                Thread subThread5 = new Thread(ts5);
                                subThread5.Start();
                                #endregion
                                #region Thread 6
                                if (ts6 == null)
                                    ts6 = new ThreadStart(myMU.block6);
                                Thread subThread6 = new Thread(ts6);
                                subThread6.Start();
                                #endregion
                                #region Thread 7
                                if (ts7 == null)
                                    ts7 = new ThreadStart(myMU.block7);
                                Thread subThread7 = new Thread(ts7);
                                subThread7.Start();
                                #endregion
                                #region Thread 8
                                if (ts8 == null)
                                    ts8 = new ThreadStart(myMU.block8);
                                Thread subThread8 = new Thread(ts8);
                                subThread8.Start();
                                #endregion

                                #region Join Threads
                                // Every thread is joined before the arrays are read, so each
                                // worker has finished writing its slot; reading earlier could pick
                                // up the zeros the arrays started with.
                                subThread1.Join();
                                subThread2.Join();
                                subThread3.Join();
                                subThread4.Join();
                                subThread5.Join();
                                subThread6.Join();
                                subThread7.Join();
                                subThread8.Join();
                                #endregion

                                for (int i = 0; i < 7; i++)
                                {
                                    totalDistance = totalDistance + myMU.Distances[i];
                                    totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[i];
                                }
                                totalDistance = totalDistance + myMU.Distances[7];
                                totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[7];

                            }
                            else
                            {
                                #region Thread 1
                                // With four workers, the threads run block5 to block8, and the
                                // totals afterwards add Distances and SquaredDistances entries 0
                                // to 3, which is the whole of the four-slot arrays.
                                if (ts5 == null)
                                    ts5 = new ThreadStart(myMU.block5);
                                Thread subThread5 = new Thread(ts5);
                                subThread5.Start();
                                #endregion
                                #region Thread 2
                                if (ts6 == null)
                                    ts6 = new ThreadStart(myMU.block6);
                                Thread subThread6 = new Thread(ts6);
                                subThread6.Start();
                                #endregion
                                #region Thread 3
                                if (ts7 == null)
                                    ts7 = new ThreadStart(myMU.block7);
                                Thread subThread7 = new Thread(ts7);
                                subThread7.Start();
                                #endregion
                                #region Thread 4
                                if (ts8 == null)
                                    ts8 = new ThreadStart(myMU.block8);
                                Thread subThread8 = new Thread(ts8);
                                subThread8.Start();
                                #endregion

                                #region Join Threads
                                // All four threads are joined before the sums are read.
                                subThread5.Join();
                                subThread6.Join();
                                subThread7.Join();
                                subThread8.Join();
                                #endregion

                                for (int i = 0; i < 3; i++)
                                {
                                    totalDistance = totalDistance + myMU.Distances[i];
                                    totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[i];
                                }
                                totalDistance = totalDistance + myMU.Distances[3];
                                totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[3];
                            }

                            // Only the plain distance total is compared. Because the test is <=, a
                            // later pair that ties the best replaces it, so among equal scores the
                            // last one tried wins.
                            if (totalDistance <= bestErrorX)
                            {
                                // bestErrorY is always set to the same value as bestErrorX, so the
                                // two message boxes show one error.
                                bestErrorX = bestErrorY = totalDistance;
                                minrotationX = j;
                                minrotationY = k;
                            }
                            Transformation xRott = new Transformation(), yRott = new Transformation();
                            // Rotates back by the negated angles, Y first and then X, before the
                            // next candidate is tried.
                            xRott.Rotation(-j, Vector3D.AxisX, centroidPoint);
                            yRott.Rotation(-k, Vector3D.AxisY, centroidPoint);
                            // Undoing in reverse order is what makes the two rotations cancel,
                            // since X then Y is inverted by minus Y then minus X. Each pair is
                            // therefore tried from the same starting pose.
                            tempEntity.TransformBy(yRott);
                            tempEntity.TransformBy(xRott);

                            #endregion

                        }
                    }
                }
            }
            // The two modal boxes are shown one after the other before any rotation is applied,
            // and the angles are printed exactly as they were passed to Rotation.
            MessageBox.Show("best error X: " + bestErrorX.ToString() + ", at rotation X: " + minrotationX.ToString());
            MessageBox.Show("best error Y: " + bestErrorY.ToString() + ", at rotation Y: " + minrotationY.ToString());

            // Applies the best pair to every Mesh, X before Y about the same centroid, matching
            // how the candidates were scored. With no Mesh the angles stay 0, so nothing moves.
            foreach (Entity tempEntity in singleViewportLayout1.Entities)
            {
                if (tempEntity.GetType() == typeof(Mesh))
                {

                    Transformation xRott = new Transformation(), yRott = new Transformation();
                    xRott.Rotation(minrotationX, Vector3D.AxisX, centroidPoint);
                    yRott.Rotation(minrotationY, Vector3D.AxisY, centroidPoint);
                    tempEntity.TransformBy(xRott);
                    tempEntity.TransformBy(yRott);
                }
            }
           

            // Regen rebuilds the entities' display data after their vertices have moved, and
            // Invalidate asks the control to repaint.
            singleViewportLayout1.Entities.Regen();
            singleViewportLayout1.Invalidate();
        }

        /// <summary>
        /// Fine search with the same steps as the coarse one, but with angles from -0.005 to 0.005
        /// in steps of 0.001. It starts from the meshes' current pose, so after the coarse handler
        /// it refines around the pair that handler applied, and its own best pair is added on top
        /// of that.
        /// </summary>
        private void adjustToPointsFineAngleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same worker count rule: eight with at least eight processors, otherwise
            // four.
            int nrThreads = 4;
            if (Environment.ProcessorCount >= 4)
                nrThreads = 4;
            if (Environment.ProcessorCount >= 8)
                nrThreads = 8;
            // The centroid comes from the table rather than from the meshes, so earlier rotations
            // of the meshes do not move it.
            List<Point3D> verticesonStem = new List<Point3D>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i][8].ToString().Contains("point"))
                {
                    Point3D tPoint = new Point3D();
                    tPoint.X = Convert.ToDouble(ds.Tables[0].Rows[i][2]);
                    tPoint.Y = Convert.ToDouble(ds.Tables[0].Rows[i][3]);
                    tPoint.Z = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                    verticesonStem.Add(tPoint);
                }
            }
            double xTemp = 0, yTemp = 0, zTemp = 0;
            foreach (Point3D ptemp in verticesonStem)
            {
                xTemp = xTemp + ptemp.X;
                yTemp = yTemp + ptemp.Y;
                zTemp = zTemp + ptemp.Z;
            }
            // Without "point" rows the meshes are left as they are here as well.
            if (verticesonStem.Count == 0)
                return;
            // Takes the mean of the labelled points: two points (1,0,10) and (3,4,20) give a
            // centre of (2,2,15).
            xTemp = xTemp / verticesonStem.Count;
            yTemp = yTemp / verticesonStem.Count;
            zTemp = zTemp / verticesonStem.Count;
            Point3D centroidPoint = new Point3D(xTemp, yTemp, zTemp);

            // Rows labelled exactly "Vertical" with Z above 30 are the targets; they also come
            // straight from the table and are unaffected by any rotation already applied to the
            // meshes.
            List<Point3D> VerticalPoints = new List<Point3D>();
            int PointsOnStem = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i][8].ToString() == "Vertical")
                {
                    PointsOnStem++;
                    Point3D temp = new Point3D();
                    temp.X = Convert.ToDouble(ds.Tables[0].Rows[i][2]);
                    temp.Y = Convert.ToDouble(ds.Tables[0].Rows[i][3]);
                    temp.Z = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                    if (temp.Z > 30)
                        VerticalPoints.Add(temp);
                }
            }
            PointsOnStem = VerticalPoints.Count;


            // The best values start at Double.MaxValue and 0, so without a Mesh the final rotation
            // is zero.
            double bestErrorX = Double.MaxValue, minrotationX = 0, bestErrorY = Double.MaxValue, minrotationY = 0;
            // Gives about eleven angles per axis from -0.005 in steps of 0.001, roughly 121 pairs
            // per mesh. Whether 0.005 itself is reached depends on rounding in the repeated
            // additions.
            for (double j = -0.005; j <= 0.005; j = j + 0.001)
            {
                for (double k = -0.005; k <= 0.005; k = k + 0.001)
                {
                    // Only entities whose type is exactly Mesh are scored, and each is compared
                    // against the running best on its own.
                    foreach (Entity tempEntity in singleViewportLayout1.Entities)
                    {
                        if (tempEntity.GetType() == typeof(Mesh))
                        {
                            #region All points Thread Stuff
                            #region Thread Implementation
                            ThreadStart ts1 = null;
                            ThreadStart ts2 = null;
                            ThreadStart ts3 = null;
                            ThreadStart ts4 = null;
                            ThreadStart ts5 = null;
                            ThreadStart ts6 = null;
                            ThreadStart ts7 = null;
                            ThreadStart ts8 = null;
                            #endregion
                            // The same MeshUnit workers and fields as in the coarse search.
                            MeshUnit myMU = new MeshUnit();
                            myMU.VerticalPoints = VerticalPoints;
                            Transformation xRot = new Transformation();
                            Transformation yRot = new Transformation();
                            // Rotates X then Y about the centroid before the vertices are copied,
                            // so the workers see the candidate pose.
                            xRot.Rotation(j, Vector3D.AxisX, centroidPoint);
                            yRot.Rotation(k, Vector3D.AxisY, centroidPoint);
                            // The live entity is moved here and has to be restored by the reverse
                            // rotation at the end of this pass.
                            tempEntity.TransformBy(xRot);
                            tempEntity.TransformBy(yRot);
                            myMU.VerticesList = new List<Point3D>();
                            myMU.MeshTriangles = new List<IndexTriangle>();
                            foreach (var verticesC in tempEntity.Vertices)
                            {
                                myMU.VerticesList.Add(verticesC);
                            }
                            // Triangles are copied from a clone, and the clone is disposed once
                            // the copy is done.
                            Mesh tempMesh = ((Mesh)tempEntity).Clone() as Mesh;
                            foreach (var triangleSurface in tempMesh.Triangles)
                            {
                                myMU.MeshTriangles.Add(triangleSurface);
                            }
                            tempMesh.Dispose();
                            myMU.Distances = new double[nrThreads];
                            myMU.SquaredDistances = new double[nrThreads];
                            // The vertical point count is divided by the worker count and rounded
                            // down: 100 points over 8 workers give 12, and over 4 workers give 25.
                            myMU.half = (int)Math.Floor((double)VerticalPoints.Count / nrThreads);
                    
                            double totalDistance = 0;
                            double totalSquaredDistances = 0;
                   
                            // Runs eight threads for block1 to block8, or four for block5 to
                            // block8. Either way every thread is joined before Distances and
                            // SquaredDistances are summed over all nrThreads slots.
                            if (nrThreads == 8)
                            {
                                #region Thread 1
                                if (ts1 == null)
                                    ts1 = new ThreadStart(myMU.block1);
                                Thread subThread1 = new Thread(ts1);
                                subThread1.Start();
                                #endregion
                                #region Thread 2
                                if (ts2 == null)
                                    ts2 = new ThreadStart(myMU.block2);
                                Thread subThread2 = new Thread(ts2);
                                subThread2.Start();
                                #endregion
                                #region Thread 3
                                if (ts3 == null)
                                    ts3 = new ThreadStart(myMU.block3);
                                Thread subThread3 = new Thread(ts3);
                                subThread3.Start();
                                #endregion
                                #region Thread 4
                                if (ts4 == null)
                                    ts4 = new ThreadStart(myMU.block4);
                                Thread subThread4 = new Thread(ts4);
                                subThread4.Start();
                                #endregion
                                #region Thread 5
                                if (ts5 == null)
                                    ts5 = new ThreadStart(myMU.block5);
                                Thread subThread5 = new Thread(ts5);
                                subThread5.Start();
                                #endregion
                                #region Thread 6
                                if (ts6 == null)
                                    ts6 = new ThreadStart(myMU.block6);
                                Thread subThread6 = new Thread(ts6);
                                subThread6.Start();
                                #endregion
                                #region Thread 7
                                if (ts7 == null)
                                    ts7 = new ThreadStart(myMU.block7);
                                Thread subThread7 = new Thread(ts7);
                                subThread7.Start();
                                #endregion
                                #region Thread 8
                                if (ts8 == null)
                                    ts8 = new ThreadStart(myMU.block8);
                                Thread subThread8 = new Thread(ts8);
                                subThread8.Start();
                                #endregion

                                #region Join Threads
                                subThread1.Join();
                                subThread2.Join();
                                subThread3.Join();
                                subThread4.Join();
                                subThread5.Join();
                                subThread6.Join();
                                subThread7.Join();
                                subThread8.Join();
                                #endregion

                                for (int i = 0; i < 7; i++)
                                {
                                    totalDistance = totalDistance + myMU.Distances[i];
                                    totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[i];
                                }
                                totalDistance = totalDistance + myMU.Distances[7];
                                totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[7];

                            }
                            else
                            {
                                #region Thread 1
                                // In the four-worker case, block5 to block8 run on separate
                                // threads and are summed over slots 0 to 3 afterwards.
                                if (ts5 == null)
                                    ts5 = new ThreadStart(myMU.block5);
                                Thread subThread5 = new Thread(ts5);
                                subThread5.Start();
                                #endregion
                                #region Thread 2
                                if (ts6 == null)
                                    ts6 = new ThreadStart(myMU.block6);
                                Thread subThread6 = new Thread(ts6);
                                subThread6.Start();
                                #endregion
                                #region Thread 3
                                if (ts7 == null)
                                    ts7 = new ThreadStart(myMU.block7);
                                Thread subThread7 = new Thread(ts7);
                                subThread7.Start();
                                #endregion
                                #region Thread 4
                                if (ts8 == null)
                                    ts8 = new ThreadStart(myMU.block8);
                                Thread subThread8 = new Thread(ts8);
                                subThread8.Start();
                                #endregion

                                #region Join Threads
                                subThread5.Join();
                                subThread6.Join();
                                subThread7.Join();
                                subThread8.Join();
                                #endregion

                                for (int i = 0; i < 3; i++)
                                {
                                    totalDistance = totalDistance + myMU.Distances[i];
                                    totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[i];
                                }
                                totalDistance = totalDistance + myMU.Distances[3];
                                totalSquaredDistances = totalSquaredDistances + myMU.SquaredDistances[3];
                            }

                            // Ties go to the later pair because of <=. Only totalDistance decides
                            // the winner, and bestErrorY mirrors bestErrorX.
                            if (totalDistance <= bestErrorX)
                            {
                                bestErrorX = bestErrorY = totalDistance;
                                minrotationX = j;
                                minrotationY = k;
                            }
                            Transformation xRott = new Transformation(), yRott = new Transformation();
                            // Rotates back by the negated angles, Y first and then X, before the
                            // next candidate.
                            xRott.Rotation(-j, Vector3D.AxisX, centroidPoint);
                            yRott.Rotation(-k, Vector3D.AxisY, centroidPoint);
                            // Reverses the order of the forward rotations, so the pair cancels and
                            // the mesh returns to the pose it had before this candidate.
                            tempEntity.TransformBy(yRott);
                            tempEntity.TransformBy(xRott);



                            #endregion

                        }
                    }
                }
            }
            // Both boxes have to be dismissed before the best pair is applied.
            MessageBox.Show("best error X: " + bestErrorX.ToString() + ", at rotation X: " + minrotationX.ToString());
            MessageBox.Show("best error Y: " + bestErrorY.ToString() + ", at rotation Y: " + minrotationY.ToString());

            // Adds the best fine pair to every Mesh, X first and then Y, about the same centroid.
            foreach (Entity tempEntity in singleViewportLayout1.Entities)
            {
                if (tempEntity.GetType() == typeof(Mesh))
                {

                    Transformation xRott = new Transformation(), yRott = new Transformation();
                    xRott.Rotation(minrotationX, Vector3D.AxisX, centroidPoint);
                    yRott.Rotation(minrotationY, Vector3D.AxisY, centroidPoint);
                    tempEntity.TransformBy(xRott);
                    tempEntity.TransformBy(yRott);
                }
            }
           

            // Redraws the viewport after the vertices have changed.
            singleViewportLayout1.Entities.Regen();
            singleViewportLayout1.Invalidate();
        }
    }
}

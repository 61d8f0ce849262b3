/*
 * Three menu handlers on the main form, all working on the first table of the shared DataSet `ds`:
 * column 0 is the id, column 1 the layer, columns 2–4 are X/Y/Z, column 5 receives a polar angle,
 * and column 8 holds a text label. The first handler grid-searches an XY shift for each Mesh
 * entity in the viewport. Each shift is scored by worker threads; before starting them it fills
 * the shared fields VerticalPoints, VerticesList, MeshTriangles and half, and after joining them
 * it reads the Distances array. The second handler batch-loads numbered tree files, triggers other
 * menu handlers through PerformClick, and writes shape measures for each cut layer to
 * Analysis.txt. The third handler slices "Stem"/"Vertical" points by height between successive
 * stem layers, recenters each slice, and stores each point's clockwise angle from +Y.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using Dordetia;
using Font = System.Drawing.Font;
using System.Data;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Point3D = devDept.Geometry.Point3D;


    public partial class FormMain : Form
    {
        private void adjustToPointsTranslateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts at 4 and is raised to 8 only when 8 or more logical processors are reported.
            // A machine with fewer than 4 still gets 4, so this picks which worker set runs rather
            // than matching the hardware.
            var numberOfProcs = 4;

            if (Environment.ProcessorCount >= 4)
            {
                numberOfProcs = 4;
            }
            if (Environment.ProcessorCount >= 8)
            {
                numberOfProcs = 8;
            }


            List<Point3D> ListOfAllPoints = new List<Point3D>();
            for (int dataGridViewRow = 0; dataGridViewRow < ds.Tables[0].Rows.Count; dataGridViewRow++)
            {
                if (ds.Tables[0].Rows[dataGridViewRow][8].ToString().Contains("point"))
                {
                    Point3D tempPoint = new Point3D();
                    tempPoint.X = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][2]);
                    tempPoint.Y = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][3]);
                    tempPoint.Z = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][4]);
                    ListOfAllPoints.Add(tempPoint);
                }
            }
            // Arithmetic mean of the collected points. With no matching rows Count is 0, and the
            // double divisions give NaN.
            double meanX = 0, meanY = 0, meanZ = 0;
            foreach (Point3D p in ListOfAllPoints)
            {
                meanX = meanX + p.X;
                meanY = meanY + p.Y;
                meanZ = meanZ + p.Z;
            }
            meanX = meanX / ListOfAllPoints.Count;
            meanY = meanY / ListOfAllPoints.Count;
            meanZ = meanZ / ListOfAllPoints.Count;
            Point3D Centroid = new Point3D(meanX, meanY, meanZ);

            // VerticalPoints is a field shared with the worker threads. Only rows labelled exactly
            // "Vertical" are read, and of those only points with Z above 30 are kept.
            VerticalPoints = new List<Point3D>();
            PointsOnStem = 0;
            for (int dataGridViewRow = 0; dataGridViewRow < ds.Tables[0].Rows.Count; dataGridViewRow++)
            {
                if (ds.Tables[0].Rows[dataGridViewRow][8].ToString() == "Vertical")
                {
                    PointsOnStem = PointsOnStem + 1;
                    Point3D tempPoint = new Point3D();
                    tempPoint.X = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][2]);
                    tempPoint.Y = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][3]);
                    tempPoint.Z = Convert.ToDouble(ds.Tables[0].Rows[dataGridViewRow][4]);
                    if (tempPoint.Z > 30)
                    {
                        VerticalPoints.Add(tempPoint);
                    }
                }
            }
            // Overwrites the loop's count of every "Vertical" row, so PointsOnStem ends up as the
            // number of points above Z 30 only.
            PointsOnStem = VerticalPoints.Count;

            // Starting at MaxValue means the first evaluated candidate is always recorded as best.
            double bestError = double.MaxValue;

            double translationX = 0.0; //translation values that resulted in best error
            double translationY = 0.0;
            // The grid runs from -0.5 to 0.5 on each axis in steps of 0.05, about 21 values each.
            // Because 0.05 is not exact in binary, accumulated rounding decides whether the final
            // 0.5 step is actually reached.
            for (double tX = -0.5; tX <= 0.5; tX += 0.05)
            {
                for (double tY = -0.5; tY <= 0.5; tY += 0.05)
                {
                    foreach (Entity ee in singleViewportLayout1.Entities)
                    {
                        // An exact type comparison, so entities of a class derived from Mesh are
                        // skipped.
                        if (ee.GetType() == typeof(Mesh))
                        {
                            // The mesh is moved in place by (tX, tY, 0), scored, then moved back
                            // by the negative shift further down. Every candidate is therefore
                            // measured from the original position, and skipping the move-back
                            // would make the shifts accumulate.
                            var translation = new Transformation();
                            translation.Translation(tX, tY, 0);
                            ee.TransformBy(translation);
                            singleViewportLayout1.Entities.Regen();
                            singleViewportLayout1.Invalidate();

                            // Rebuilt for every candidate from the already shifted mesh, so the
                            // worker threads read vertices at the candidate position.
                            VerticesList = new List<Point3D>();
                            MeshTriangles = new List<IndexTriangle>();

                            //Insert Vertices From Mesh to list of points
                            foreach (Point3D verti1 in ee.Vertices)
                            {
                                VerticesList.Add(verti1);
                            };
                            //get mesh for translation to estimate the error
                            Mesh meshTrans = (Mesh)ee.Clone();
                            //Copy mesh triangles
                            foreach (var index in meshTrans.Triangles)
                            {
                                MeshTriangles.Add(index);
                            }
                            meshTrans.Dispose();
                            // One slot per worker in each array. The arrays are recreated for
                            // every candidate, so no sums carry over from the previous one.
                            Distances = new double[numberOfProcs];
                            SquaredDistances = new double[numberOfProcs];
                            // The division is already integer before the cast, so Floor changes
                            // nothing. For example, 45 vertical points with 8 workers gives half =
                            // 5.
                            half = (int)Math.Floor((double)(VerticalPoints.Count / numberOfProcs));
                            double Dist = 0;
                            double SDist = 0;
                            // All threads are started before any Join, so they run concurrently.
                            // The arrays are only read after every Join returns.
                            if (numberOfProcs == 8)
                            {
                                Thread t0 = new Thread(PointToMesh18);
                                t0.Start();
                                Thread t1 = new Thread(PointToMesh28);
                                t1.Start();
                                Thread t2 = new Thread(PointToMesh38);
                                t2.Start();
                                Thread t3 = new Thread(PointToMesh48);
                                t3.Start();
                                Thread t4 = new Thread(PointToMesh58);
                                t4.Start();
                                Thread t5 = new Thread(PointToMesh68);
                                t5.Start();
                                Thread t6 = new Thread(PointToMesh78);
                                t6.Start();
                                Thread t7 = new Thread(PointToMesh88);
                                t7.Start();
                                t0.Join();
                                t1.Join();
                                t2.Join();
                                t3.Join();
                                t4.Join();
                                t5.Join();
                                t6.Join();
                                t7.Join();
                                // Indices 0–6 in the loop plus index 7 below together add all
                                // eight slots.
                                for (int i = 0; i < 7; ++i)
                                {
                                    Dist = Dist + Distances[i];
                                    SDist = SDist + SquaredDistances[i];
                                }
                                Dist = Dist + Distances[7];
                                SDist = SDist + SquaredDistances[7];
                            }
                            else
                            {
                                Thread t0 = new Thread(PointToMesh14);
                                t0.Start();
                                Thread t1 = new Thread(PointToMesh24);
                                t1.Start();
                                Thread t2 = new Thread(PointToMesh34);
                                t2.Start();
                                Thread t3 = new Thread(PointToMesh44);
                                t3.Start();
                                t0.Join();
                                t1.Join();
                                t2.Join();
                                t3.Join();                                
                                // Indices 0–2 in the loop plus index 3 below together add all four
                                // slots.
                                for (int i = 0; i < 3; ++i)
                                {
                                    Dist = Dist + Distances[i];
                                    SDist = SDist + SquaredDistances[i];
                                }
                                Dist = Dist + Distances[3];
                                SDist = SDist + SquaredDistances[3];
                            }


                            // Only the summed distance Dist is used as the score. The strict
                            // less-than keeps the earliest candidate on a tie, which is the lowest
                            // tX and then the lowest tY.
                            var tempPtoMError = Dist;

                            if (tempPtoMError < bestError)
                            {
                                bestError = tempPtoMError;
                                translationX = tX;
                                translationY = tY;  
                            }

                            // Translation() resets the same Transformation to the opposite shift,
                            // which returns the mesh to where it was before this candidate.
                            translation.Translation(-tX, -tY, 0);
                            ee.TransformBy(translation);
                            singleViewportLayout1.Entities.Regen();
                            singleViewportLayout1.Invalidate();

                        }
                        singleViewportLayout1.Entities.Regen();
                        singleViewportLayout1.Invalidate();
                    }
                }
            }
            // If there is no Mesh entity, bestError stays at MaxValue and the applied shift is (0,
            // 0). Otherwise every exact Mesh is moved once by the best shift found.
            MessageBox.Show("best error: " + bestError.ToString() + ", at translation X: " + translationX.ToString() + ", Y:" + translationY.ToString());
            {
                foreach (Entity ee in singleViewportLayout1.Entities)
                {
                    if (ee.GetType() == typeof(Mesh))
                    {
                        var translation = new Transformation();
                        translation.Translation(translationX, translationY, 0);
                        ee.TransformBy(translation);
                    }
                }
                singleViewportLayout1.Entities.Regen();
                singleViewportLayout1.Invalidate();
            }
        }

        void macroCutsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Relative path, so the file lands in the current working directory and replaces any
            // earlier one. It is only closed at the very end, so an exception part-way leaves it
            // unflushed.
            TextWriter keepAnalysys = new StreamWriter("Analysis.txt");
            // Tree numbers 2 through 29. The OBJ block and the XML block below are independent, so
            // one number can add rows from both.
            for (int j = 2; j < 30; j++)
            {
                string fileName = "";
                if (File.Exists(@"c:\temp\MyWork\digit\Chiba\Objects\Tree" + j + "withpoints.OBJ"))
                {
                    ds.Clear();
                    singleViewportLayout1.Clear();
                    singleViewportLayout1.Invalidate();
                    // Prefers the "Rotated" variant of the OBJ when that file exists.
                    if (File.Exists(@"c:\temp\MyWork\digit\Chiba\Objects\Tree" + j + "withpointsRotated.OBJ"))
                    {
                        fileName = @"c:\temp\MyWork\digit\Chiba\Objects\Tree" + j + "withpointsRotated.OBJ";
                    }
                    else
                    {
                        fileName = @"c:\temp\MyWork\digit\Chiba\Objects\Tree" + j + "withpoints.OBJ";
                    }
                    ReadOBJ objReader = new ReadOBJ(fileName);
                    // DoWork reads the file first, then AddToScene places the loaded entities in
                    // the viewport.
                    singleViewportLayout1.DoWork(objReader);
                    objReader.AddToScene(singleViewportLayout1);
                    this.Text = fileName;

                    // These mode flags are set before the simulated click. PerformClick raises
                    // that item's Click handler synchronously on this thread, so it sees this
                    // mode.
                    WorkingWithObjects = true;
                    WorkingWithPoints = false;
                    WorkingWithCylinder = false;
                    openFileDialog1.FilterIndex = 1;
                    singleViewportLayout1.ZoomFit();
                    singleViewportLayout1.Invalidate();
                    singleViewportLayout1.Refresh();
                    processOneToolStripMenuItem.PerformClick();

                    // Distinct layer ids (column 1) of rows labelled "Cut", in first-seen order.
                    // IndexOf makes this quadratic in the row count.
                    List<int> ListCuts = new List<int>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (ListCuts.IndexOf(Convert.ToInt32(row[1])) == -1 && row[8].ToString() == "Cut")
                        {
                            ListCuts.Add((Convert.ToInt32(row[1])));
                        }
                    }

                    // Reused for each cut and cleared each time. It gathers every row in that
                    // layer, whatever its label, in table order.
                    List<Dordetia.Point3D> pListT = new List<Dordetia.Point3D>();
                    foreach (int clist in ListCuts)
                    {
                        pListT.Clear();
                        foreach (DataRow rowone in ds.Tables[0].Rows)
                        {
                            if (Convert.ToInt32(rowone[1]) == clist)
                            {
                                Dordetia.Point3D pointt = new Dordetia.Point3D();
                                pointt.X = Convert.ToDouble(rowone[2]);
                                pointt.Y = Convert.ToDouble(rowone[3]);
                                pointt.Z = Convert.ToDouble(rowone[4]);
                                pListT.Add(pointt);
                            }
                        }
                        Calculator cai = new Calculator();
                        double areaz = cai.AreaOfPolygon(pListT);
                        double perime = cai.PerimeterOfPolygon(pListT);
                        // Circularity is 4πA/P². A circle gives 1; a unit square gives 4π/16 ≈
                        // 0.785.
                        double cir = (4 * Math.PI * areaz) / Math.Pow(perime, 2);
                        double Ftx = cai.FeretDiameterAngle(pListT);
                        // Tab-separated: file name, Z of the first point in the layer, area,
                        // perimeter, circularity, then the Calculator's Feret result. An empty
                        // pListT would throw here.
                        keepAnalysys.WriteLine(fileName + "\t" + pListT[0].Z + "\t" + areaz.ToString() + "\t" + perime.ToString() + "\t" + cir.ToString() + "\t" + Ftx.ToString());
                    }
                }

                if (File.Exists(@"c:\temp\MyWork\digit\Chiba\out\tree" + j + "N_points.xml"))
                {
                    fileName = @"c:\temp\MyWork\digit\Chiba\out\tree" + j + "N_points.xml";
                    WorkingWithPoints = true;
                    WorkingWithCylinder = false;
                    WorkingWithObjects = false;

                    DataSet importDataSet = new DataSet();
                    DataGridView diDataGridView = dataGridView1;
                    diDataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                    // Rows are cleared and then every table is dropped, so the schema is rebuilt
                    // from scratch below.
                    ds.Clear();
                    //Remove updatable columns already there
                    while (ds.Tables.Count > 0)
                    {
                        DataTable dt = ds.Tables[0];
                        if (ds.Tables.CanRemove(dt))
                        {
                            ds.Tables.Remove(dt);
                        }
                        else
                        {
                            MessageBox.Show("Cannot remove tables from Dataset");
                        }
                    }
                    // Eight typed columns are defined first. Columns the XML has beyond the eighth
                    // are appended by position with their file names and, because no type is
                    // given, default to string.
                    ds.Tables.Add();
                    ds.Tables[0].Columns.Add("id", typeof(int));
                    ds.Tables[0].Columns.Add("layer", typeof(int));
                    ds.Tables[0].Columns.Add("X", typeof(double));
                    ds.Tables[0].Columns.Add("Y", typeof(double));
                    ds.Tables[0].Columns.Add("Z", typeof(double));
                    ds.Tables[0].Columns.Add("az", typeof(double));
                    ds.Tables[0].Columns.Add("el", typeof(double));
                    ds.Tables[0].Columns.Add("roll", typeof(double));
                    importDataSet.ReadXml(fileName);
                    if ((importDataSet.Tables[0].Columns.Count) > (ds.Tables[0].Columns.Count))
                    {
                        for (int i = (ds.Tables[0].Columns.Count); i < importDataSet.Tables[0].Columns.Count; i++)
                        {
                            ds.Tables[0].Columns.Add(importDataSet.Tables[0].Columns[i].ColumnName);
                        }
                    }
                    foreach (DataRow row in importDataSet.Tables[0].Rows)
                    {
                        // ImportRow copies each row into ds by matching column names. Values in
                        // imported columns that don't appear in ds are not kept.
                        ds.Tables[0].ImportRow(row);
                    }
                    bindingSource1.DataSource = ds.Tables[0];
                    diDataGridView.DataSource = bindingSource1;
                    // The width and type settings index columns by position, so they assume the
                    // eight-column layout built above.
                    dataGridView1.Columns[0].Width = 40;
                    dataGridView1.Columns[0].ValueType = typeof(int);
                    dataGridView1.Columns[1].Width = 40;
                    dataGridView1.Columns[1].ValueType = typeof(int);
                    dataGridView1.Columns[2].Width = 90;
                    dataGridView1.Columns[3].Width = 90;
                    dataGridView1.Columns[4].Width = 90;
                    dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

                    diDataGridView.Update();

                    int times = 0;
                    RedrawPoints(times);
                    singleViewportLayout1.ActionMode = actionType.SelectVisibleByPick;

                    singleViewportLayout1.ZoomFit();
                    this.Text = fileName;

                    // The mesh is created before processing runs, and both happen synchronously
                    // before the cut rows are read back from ds.
                    createMesh3ToolStripMenuItem.PerformClick();
                    processOneToolStripMenuItem.PerformClick();

                    List<int> Qlist = new List<int>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (Qlist.IndexOf(Convert.ToInt32(row[1])) == -1 && row[8].ToString() == "Cut")
                        {
                            Qlist.Add((Convert.ToInt32(row[1])));
                        }
                    }

                    // Same per-cut measurement as the OBJ branch, now applied to the table that
                    // processing produced from the XML points.
                    List<Dordetia.Point3D> pList = new List<Dordetia.Point3D>();
                    foreach (int cList in Qlist)
                    {
                        pList.Clear();
                        foreach (DataRow rowone in ds.Tables[0].Rows)
                        {
                            if (Convert.ToInt32(rowone[1]) == cList)
                            {
                                Dordetia.Point3D pointt = new Dordetia.Point3D();
                                pointt.X = Convert.ToDouble(rowone[2]);
                                pointt.Y = Convert.ToDouble(rowone[3]);
                                pointt.Z = Convert.ToDouble(rowone[4]);
                                pList.Add(pointt);
                            }
                        }
                        Calculator ca = new Calculator();
                        double area = ca.AreaOfPolygon(pList);
                        double per = ca.PerimeterOfPolygon(pList);
                        double cp = (4 * Math.PI * area) / Math.Pow(per, 2);
                        double Ft = ca.FeretDiameterAngle(pList);
                        keepAnalysys.WriteLine(fileName + "\t" + pList[0].Z + "\t" + area.ToString() + "\t" + per.ToString() + "\t" + cp.ToString() + "\t" + Ft.ToString());
                    }
                }
            }
            // Closing flushes everything written across all tree numbers.
            keepAnalysys.Close();
            return;
        }

        private void calculatePolarCoordinateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Distinct "Stem" layer ids in first-seen order. The lowest and highest Z, by
            // contrast, are taken over every row regardless of its label.
            List<int> LayersList = new List<int>();//List of Layers for iteration
            double LongestoStem = double.MinValue;//longest stem Z
            double ShortestStem = double.MaxValue;//shortest stem Z
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (LayersList.IndexOf(Convert.ToInt32(ds.Tables[0].Rows[i][1])) == -1 && ds.Tables[0].Rows[i][8].ToString() == "Stem")
                {
                    LayersList.Add(Convert.ToInt32(ds.Tables[0].Rows[i][1]));
                }
                double TZ = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                if (TZ < ShortestStem)
                {
                    ShortestStem = TZ;
                }
                if (TZ > LongestoStem)
                {
                    LongestoStem = TZ;
                }
            }

            int ti;
            int tL;
            double tx;
            double ty;
            double tZ;
            FullMeasuredPoint temPoint;
            List<FullMeasuredPoint> ListOfPointsfromLayer = new List<FullMeasuredPoint>();
            // Visits each adjacent pair of stem layers. With fewer than two stem layers nothing is
            // computed.
            for (int layerIterator = 0; layerIterator < LayersList.Count - 1; layerIterator++)
            {
                ListOfPointsfromLayer.Clear();
                //find starting and ending point of the layers
                double zlayer = double.MinValue;
                // Each slice runs from the highest Z of the next layer up to the highest Z of this
                // layer. The first slice is raised to the overall highest Z and the last slice
                // lowered to the overall lowest Z. Example: layers [1,2,3] peaking at 10, 7 and 4,
                // with all Z in 0–12, give slices [7,12] and [0,7].
                double nzlayer = double.MinValue;
                if (layerIterator == 0)
                {
                    zlayer = LongestoStem;
                }
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (Convert.ToInt32(row[1]) == LayersList[layerIterator] &&
                        Convert.ToDouble(row[4]) > zlayer)
                    {
                        zlayer = Convert.ToDouble(row[4]);
                    }
                    if (Convert.ToInt32(row[1]) == LayersList[layerIterator + 1] &&
                        Convert.ToDouble(row[4]) > nzlayer)
                    {
                        nzlayer = Convert.ToDouble(row[4]);
                    }
                }
                if (layerIterator == LayersList.Count - 2)
                {
                    nzlayer = ShortestStem;
                }

                // The bounds are inclusive, so a point exactly on a boundary falls in two slices,
                // and the later slice's angle overwrites the earlier one.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (Convert.ToDouble(row[4]) >= nzlayer && Convert.ToDouble(row[4]) <= zlayer)
                    {
                        if (row[8].ToString() == "Stem" || row[8].ToString() == "Vertical")
                        {
                            //toCalculate
                            ti = Convert.ToInt32(row[0]);
                            tL = Convert.ToInt32(row[1]);
                            tx = Convert.ToDouble(row[2]);
                            ty = Convert.ToDouble(row[3]);
                            tZ = Convert.ToDouble(row[4]);
                            temPoint = new FullMeasuredPoint(ti, tL, tx, ty, tZ);
                            ListOfPointsfromLayer.Add(temPoint);
                        }
                    }
                }

                //recenter data
                double SumX = 0;
                double SumY = 0;
                double SumZ = 0;
                foreach (FullMeasuredPoint PLfrom in ListOfPointsfromLayer)
                {
                    SumX = SumX + PLfrom.X;
                    SumY = SumY + PLfrom.Y;
                    SumZ = SumZ + PLfrom.Z;
                }
                SumX = SumX / ListOfPointsfromLayer.Count;
                SumY = SumY / ListOfPointsfromLayer.Count;
                SumZ = SumZ / ListOfPointsfromLayer.Count;
                foreach (FullMeasuredPoint PLfrom in ListOfPointsfromLayer)
                {
                    var translationofPoint = new Transformation();
                    translationofPoint.Translation(-SumX, -SumY, -SumZ);


                    Point3D temporary = new Point3D(PLfrom.X, PLfrom.Y, PLfrom.Z);
                    temporary.TransformBy(translationofPoint);
                    PLfrom.X = temporary.X;
                    PLfrom.Y = temporary.Y;
                    PLfrom.Z = temporary.Z;
                }

                //Decide Which Polar Coordinate
                foreach (FullMeasuredPoint PLfrom in ListOfPointsfromLayer)
                {
                    double polarCoordinate = 0;
                    if (PLfrom.X > 0 && PLfrom.Y >= 0)
                    {
                        polarCoordinate = (Math.PI / 2 - Math.Atan(PLfrom.Y / PLfrom.X)) * 180 / Math.PI;
                    }
                    if (PLfrom.X > 0 && PLfrom.Y <= 0)
                    {
                        polarCoordinate = (Math.PI / 2 + Math.Atan(-PLfrom.Y / PLfrom.X)) * 180 / Math.PI;
                    }
                    if (PLfrom.X < 0 && PLfrom.Y <= 0)
                    {
                        polarCoordinate = (3 * Math.PI / 2 - Math.Abs(Math.Atan(PLfrom.Y / PLfrom.X))) * 180 / Math.PI;
                    }
                    if (PLfrom.X < 0 && PLfrom.Y >= 0)
                    {
                        polarCoordinate = (3 * Math.PI / 2 + Math.Abs(Math.Atan(PLfrom.Y / PLfrom.X))) * 180 / Math.PI;
                    }
                    if (PLfrom.X == 0 && PLfrom.Y > 0)
                    {
                        polarCoordinate = 0;
                    }
                    if (PLfrom.X == 0 && PLfrom.Y < 0)
                    {
                        polarCoordinate = 180;
                    }
                    // A diagnostic box appears for any negative result.
                    if (polarCoordinate < 0)
                    {
                        MessageBox.Show(PLfrom.X + ", " + PLfrom.Y + ": " + polarCoordinate);
                    }

                    // Writes the angle into column 5 of every row whose id in column 0 matches.
                    // This scans the whole table once per point.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(row[0]) == PLfrom.ID)
                        {
                            row[5] = polarCoordinate;
                        }
                    }
                }

            }
        }
    }
}

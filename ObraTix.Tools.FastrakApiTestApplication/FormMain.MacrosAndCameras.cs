/*
 * Runs menu commands on the main form that batch-load numbered tree point files from a fixed
 * folder, tag and measure the loaded points, and compare them against meshes in the Eyeshot
 * viewport. The handlers share the form's dataset ds. Its first table holds eight typed columns
 * (id, layer, X, Y, Z, az, el, roll), followed by any extra columns read from XML; column 8 holds
 * a text tag such as Stem, Vertical, Reference or Camera. The two macros rebuild ds and the grid
 * for each file number in turn. The comparison macro then loads the matching OBJ model and splits
 * the stem points among worker threads that share result arrays. The other handlers work on the
 * loaded table against the surface mesh, and the camera count needs rows tagged as Camera
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ObraTix.Tools.FastrakApiTestApplication.Properties;
using ObraTix.Polhemus.Fastrak;
using log4net;
using log4net.Core;
using System.Data;
using System.IO;
using Dordetia;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;


namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// For each tree number it loads the point XML into the grid, loads the tree's OBJ mesh
        /// when one exists, and runs threaded point-to-mesh work over the stem points. It then
        /// appends the collected errVal entries to a text report, one line per entry.
        /// </summary>
        private void compareModelMacroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report is created relative to the working directory, and an existing file of
            // that name is overwritten. The header line names the report's columns.
            StreamWriter f = new StreamWriter("pitorito2.txt");
            f.WriteLine("name  height   azimuth    amountofCameras    error   Caption");
           
            // Covers tree numbers 14 through 33. A number whose XML file does not exist is skipped
            // without any message.
            for (int i = 14; i < 34; i++)
            {
  
                string openingPath = "";

                if (File.Exists(@"c:\temp\MyWork\digit\Chiba\out\tree" + i.ToString() + @"N_pointsAzimCams.xml"))
                {
                    openingPath = @"c:\temp\MyWork\digit\Chiba\out\tree" + i.ToString() + @"N_pointsAzimCams.xml";

                    WorkingWithPoints = true;
                    WorkingWithCylinder = false;
                    WorkingWithObjects = false;

                    DataSet xmlDS = new DataSet();
                    dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

                    // Clear only empties the rows, so the loop also removes the tables and the
                    // schema is rebuilt from scratch for each file.
                    ds.Clear();
                    while (ds.Tables.Count > 0)
                    {
                        DataTable table = ds.Tables[0];
                        if (!ds.Tables.CanRemove(table))
                        {
                            MessageBox.Show("Cannot remove tables from Dataset");
                        }
                        else
                        {
                            ds.Tables.Remove(table);
                        }
                    }
                    ds.Tables.Add();
                    ds.Tables[0].Columns.Add("id", typeof(int));
                    ds.Tables[0].Columns.Add("layer", typeof(int));
                    ds.Tables[0].Columns.Add("X", typeof(double));
                    ds.Tables[0].Columns.Add("Y", typeof(double));
                    ds.Tables[0].Columns.Add("Z", typeof(double));
                    ds.Tables[0].Columns.Add("az", typeof(double));
                    ds.Tables[0].Columns.Add("el", typeof(double));
                     ds.Tables[0].Columns.Add("roll", typeof(double));
                     // ImportRow copies values by column name. XML columns whose names match the
                     // eight fixed columns fill them, and any further columns are appended by
                     // position.
                     xmlDS.ReadXml(openingPath);
                     // Columns added with a name only are string columns. For example, an XML
                     // table with nine columns gains one column at index 8, which is the tag
                     // column read later as Stem or Vertical.
                     if (xmlDS.Tables[0].Columns.Count > ds.Tables[0].Columns.Count)
                     {
                         for (int j = ds.Tables[0].Columns.Count; j < xmlDS.Tables[0].Columns.Count; j++)
                         {
                             ds.Tables[0].Columns.Add(xmlDS.Tables[0].Columns[j].ColumnName);
                         }
                     }
                     foreach (DataRow mRow in xmlDS.Tables[0].Rows)
                     {
                         ds.Tables[0].ImportRow(mRow);
                     }

                     bindingSource1.DataSource = ds.Tables[0];

                     dataGridView1.DataSource = bindingSource1;

                     // Widths and value types are set by column index, so the bound table must
                     // have at least five columns.
                     dataGridView1.Columns[0].Width = 40;
                     dataGridView1.Columns[0].ValueType = typeof(int);
                     dataGridView1.Columns[1].Width = 40;
                     dataGridView1.Columns[1].ValueType = typeof(int);
                     dataGridView1.Columns[2].Width = 90;
                     dataGridView1.Columns[3].Width = 90;
                     dataGridView1.Columns[4].Width = 90;
                     dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                     dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                     dataGridView1.Update();
                     RedrawPoints(0);
                     singleViewportLayout1.ActionMode = actionType.ZoomWindow;
                     singleViewportLayout1.ZoomFit();
                     this.Text = openingPath;

                    {
                        // When no OBJ exists for this tree, the XML path stays in this variable,
                        // and it is the name written at the start of each report line.
                        string readPathsString = openingPath;

                        if (File.Exists(@"c:\temp\MyWork\digit\Chiba\Objects\Tree" + i.ToString() + @"withpoints.OBJ"))
                        {
                            // The rotated OBJ is preferred over the plain one whenever both exist.
                            if (File.Exists(@"c:\temp\MyWork\digit\Chiba\Objects\Tree" + i.ToString() + @"withpointsRotated.OBJ"))
                            {
                                readPathsString = @"c:\temp\MyWork\digit\Chiba\Objects\Tree" + i.ToString() + @"withpointsRotated.OBJ";
                            }else
                            {
                                 readPathsString = @"c:\temp\MyWork\digit\Chiba\Objects\Tree" + i.ToString() + @"withpoints.OBJ";
                            }
            

                            // The reader runs through the viewport's DoWork before its entities
                            // are added to the scene, so the meshes are in Entities when the
                            // distance step below reads them.
                            ReadOBJ objects = new ReadOBJ(readPathsString);
                            singleViewportLayout1.DoWork(objects);
                            objects.AddToScene(singleViewportLayout1);
                            this.Text = readPathsString;

                            // The mode flags switch from points to objects once a model has been
                            // loaded.
                            WorkingWithObjects = true;
                            WorkingWithPoints = false;
                            WorkingWithCylinder = false;
                            openFileDialog1.FilterIndex = 1;
                            singleViewportLayout1.ZoomFit();
                            singleViewportLayout1.Invalidate();
                            singleViewportLayout1.Refresh();

                        
                        }


                        

                        // Parelell computing


                        {

                            // The thread count is 8 with at least eight cores and 4 otherwise. The
                            // branch below starts eight threads only when the count is 8, and four
                            // threads otherwise.
                            int threads = 4;
                            if (Environment.ProcessorCount >= 4
                                ) { threads = 4; }

                            if (Environment.ProcessorCount >= 8
                                ) { threads = 8; }


                            // Each array has one slot per thread, and the same arrays go by ref to
                            // every thread; the sums after the joins read slots 0 to threads-1.
                            double[] distances = new double[threads];
                            double[] squaredDistances = new double[threads];
                            // Clearing errVal means the report lines below hold only entries
                            // produced for this tree.
                            errVal.Clear();
                            double errorValue = 0; double squaredErrorValue = 0;
                            int PointsOnStem = 0;
                            // Counts rows tagged Stem or Vertical in column 8. This requires the
                            // XML to supply at least one column beyond the fixed eight; otherwise
                            // the index 8 lookup throws.
                            for (int j = 0; j < ds.Tables[0].Rows.Count ; j++)
                            {
                                if (ds.Tables[0].Rows[j][8].ToString() == "Stem" ||  ds.Tables[0].Rows[j][8].ToString() == "Vertical")
                                { 
                                    PointsOnStem++;  
                                }
                            }

                            // Range width per thread, rounded down. For example, 50 stem points
                            // over 8 threads gives half = 6, and 50 over 4 gives half = 12.
                            int half = (int)Math.Floor((double)PointsOnStem / threads);


                            // Every plain Mesh in the scene is merged into one vertex list and one
                            // triangle list, which all threads receive.
                            var VerticesList = new List<Point3D>();
                            var MeshTriangles = new List<IndexTriangle>();

                            foreach (Entity en in singleViewportLayout1.Entities)
                            {

                                // The exact-type check skips entities whose type derives from
                                // Mesh.
                                if (en.GetType() == typeof(Mesh))
                                {
                                    // Each mesh's triangle indices are shifted past the vertices
                                    // of the meshes before it.
                                    int offset = VerticesList.Count;
                                    foreach (Point3D pt in en.Vertices)
                                    {
                                        VerticesList.Add(pt);
                                    }
                                    // Triangles are read from a clone, and the clone is disposed
                                    // once its triangles have been copied.
                                    Mesh trgMesh = (Mesh)en.Clone();
                                    
                                    foreach (IndexTriangle trgn in trgMesh.Triangles)
                                    {
                                        // For example, if the first mesh had 100 vertices, a
                                        // triangle (0, 1, 2) of the second mesh is stored as (100,
                                        // 101, 102).
                                        MeshTriangles.Add(new IndexTriangle(trgn.V1 + offset, trgn.V2 + offset, trgn.V3 + offset));
                                    }

                                    trgMesh.Dispose();
                                    
                                }

                            }


                           if (threads == 8)
                             { 
            
                            // Threads 1 to 7 each get the range [half*k, half*(k+1)). With 50 stem
                            // points and half = 6, these ranges are [0,6), [6,12) and so on up to
                            // [36,42).
                            Thread thread1 = new Thread(() => Thr1(half * 0, half + half * 0, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread1.Start();
                            Thread thread2 = new Thread(() => Thr2(half, half + half, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread2.Start();
                            Thread thread3 = new Thread(() => Thr3(half * 2, half + half * 2, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread3.Start();
                            Thread thread4 = new Thread(() => Thr4(half * 3, half + half * 3, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread4.Start();
                            Thread thread5 = new Thread(() => Thr5(half * 4, half + half * 4, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread5.Start();
                            Thread thread6 = new Thread(() => Thr6(half * 5, half + half * 5, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread6.Start();
                            Thread thread7 = new Thread(() => Thr7(half * 6, half + half * 6, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread7.Start();
                            // The last thread ends at PointsOnStem rather than a multiple of half,
                            // so it takes the remainder left by rounding down. With 50 points it
                            // gets [42,50).
                            Thread thread8 = new Thread(() => Thr8(half * 7, PointsOnStem, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread8.Start();


                            // All joins must finish before the shared arrays are read, because
                            // every thread writes through the same references.
                            thread1.Join();
                            thread2.Join();
                            thread3.Join();
                            thread4.Join();
                            thread5.Join();
                            thread6.Join();
                            thread7.Join();
                            thread8.Join();

                            // Adds the per-thread partial sums in slots 0 to 6, then slot 7.
                            for (int j = 0; j < 7; j++)
                                {
                                    errorValue = errorValue + distances[j];
                                }

                                errorValue = errorValue + distances[7];


                              } // 8 threads
                             else
                             {
                            // With four threads and 50 stem points (half = 12), the ranges are
                            // [0,12), [12,24), [24,36), and the last thread takes [36,50).
                            Thread thread1 = new Thread(() => Thr1(half * 0, half + half * 0, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread1.Start();
                            Thread thread2 = new Thread(() => Thr2(half, half + half, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread2.Start();
                            Thread thread3 = new Thread(() => Thr3(half * 2, half + half * 2, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread3.Start();
                            Thread thread4 = new Thread(() => Thr4(half * 3, PointsOnStem, PointsOnStem, VerticesList, MeshTriangles, ref distances, ref squaredDistances));
                            thread4.Start();



                            thread1.Join();
                            thread2.Join();
                            thread3.Join();
                            thread4.Join();

                            // Adds the distance and squared-distance partial sums from slots 0 to
                            // 2, then slot 3.
                            for (int j = 0; j < 3; j++)
                           {
                            errorValue = errorValue + distances[j];
                            squaredErrorValue = squaredErrorValue + squaredDistances[j];
                            }

                            errorValue = errorValue + distances[3];
                            squaredErrorValue = squaredErrorValue + squaredDistances[3];



                            } // 4 thrt
                       
                       
                                // Writes one space-separated line per errVal entry: the model
                                // path, then z, azimuth, camera count, error and caption.
                                foreach (ErrorValue er in errVal)
                                {
                                    f.WriteLine(readPathsString + " " + er.z.ToString() + "   " + er.azimuth.ToString() + "    " + er.AmountOfCameras + "    " + er.error.ToString() + "   " + er.Caption );

                                }


                            } // End of Parallel thread computing of mesh to model distance



                    } // calculate errors


                }


            }
            f.Close();

        }

        /// <summary>
        /// For each tree number from 2 through 33 that has a point XML, it loads the file into ds
        /// and the grid the same way as the comparison macro. It then runs the polar-coordinate
        /// command and saves the resulting table under the Azim file name.
        /// </summary>
        private void macroToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            for (int i = 2; i < 34; i++)
            {
                string openingPath = "";

                if (File.Exists(@"c:\temp\MyWork\digit\Chiba\out\tree" + i.ToString() + @"N_points.xml"))
                {
                    openingPath = @"c:\temp\MyWork\digit\Chiba\out\tree" + i.ToString() + @"N_points.xml";

                    WorkingWithPoints = true;
                    WorkingWithCylinder = false;
                    WorkingWithObjects = false;

                    DataSet xmlDS = new DataSet();
                    dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

                    ds.Clear();
                    while (ds.Tables.Count > 0)
                    {
                        DataTable table = ds.Tables[0];
                        if (!ds.Tables.CanRemove(table))
                        {
                            MessageBox.Show("Cannot remove tables from Dataset");
                        }
                        else
                        {
                            ds.Tables.Remove(table);
                        }
                    }
                    ds.Tables.Add();
                    ds.Tables[0].Columns.Add("id", typeof(int));
                    ds.Tables[0].Columns.Add("layer", typeof(int));
                    ds.Tables[0].Columns.Add("X", typeof(double));
                    ds.Tables[0].Columns.Add("Y", typeof(double));
                    ds.Tables[0].Columns.Add("Z", typeof(double));
                    ds.Tables[0].Columns.Add("az", typeof(double));
                    ds.Tables[0].Columns.Add("el", typeof(double));
                     ds.Tables[0].Columns.Add("roll", typeof(double));
                     xmlDS.ReadXml(openingPath);
                     if (xmlDS.Tables[0].Columns.Count > ds.Tables[0].Columns.Count)
                     {
                         for (int j = ds.Tables[0].Columns.Count; j < xmlDS.Tables[0].Columns.Count; j++)
                         {
                             ds.Tables[0].Columns.Add(xmlDS.Tables[0].Columns[j].ColumnName);
                         }
                     }
                     foreach (DataRow mRow in xmlDS.Tables[0].Rows)
                     {
                         ds.Tables[0].ImportRow(mRow);
                     }

                     bindingSource1.DataSource = ds.Tables[0];

                     dataGridView1.DataSource = bindingSource1;

                     dataGridView1.Columns[0].Width = 40;
                     dataGridView1.Columns[0].ValueType = typeof(int);
                     dataGridView1.Columns[1].Width = 40;
                     dataGridView1.Columns[1].ValueType = typeof(int);
                     dataGridView1.Columns[2].Width = 90;
                     dataGridView1.Columns[3].Width = 90;
                     dataGridView1.Columns[4].Width = 90;
                     dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                     dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                     dataGridView1.Update();
                     RedrawPoints(0);
                     singleViewportLayout1.ActionMode = actionType.ZoomWindow;
                     singleViewportLayout1.ZoomFit();
                     this.Text = openingPath;

                     // PerformClick runs that menu item's Click handler synchronously on the table
                     // just loaded, so its changes are in ds before the write below.
                     calculatePolarCoordinateToolStripMenuItem.PerformClick();

                     

                     // Saves only table 0, including any columns and values the polar-coordinate
                     // handler changed, to the file with the Azim suffix for the same tree number.
                     ds.Tables[0].WriteXml(@"c:\temp\MyWork\digit\Chiba\out\tree" + i.ToString() + @"N_pointsAzim.xml");


                }


            }

        }


        /// <summary>
        /// Reads a chosen text file of poses into apendingDS as new points, numbered after the
        /// highest id in ds, and draws them next to the existing points.
        /// </summary>
        private void importTxtDiskToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Selects the second file-dialog filter for this import; the first filter is restored
            // after the dialog block.
            openFileDialog1.FilterIndex = 2;
            WorkingWithPoints = true;
            WorkingWithCylinder = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                DataSet data = new DataSet();
                this.apendingDS.Clear();

                // Clone copies the schema of ds without its rows, so apendingDS starts empty but
                // with the same columns, including any extra XML columns.
                this.apendingDS = ds.Clone();

                // A staging table with the eight fixed columns receives the parsed lines before
                // they are copied across.
                data.Tables.Add();
                data.Tables[0].Columns.Add("id", typeof(int));
                data.Tables[0].Columns.Add("layer", typeof(int));
                data.Tables[0].Columns.Add("X", typeof(double));
                data.Tables[0].Columns.Add("Y", typeof(double));
                data.Tables[0].Columns.Add("Z", typeof(double));
                data.Tables[0].Columns.Add("az", typeof(double));
                data.Tables[0].Columns.Add("el", typeof(double));
                data.Tables[0].Columns.Add("roll", typeof(double));

                string line; 
                StreamReader file = new StreamReader(openFileDialog1.FileName);
                Counter = 1;
                while ((line = file.ReadLine()) != null)
                {
  
                    string[] substrings = line.Split(new char[] { ',', ' ', '\t' });
   

                    double x = Convert.ToDouble(substrings[0]);
                    double y = Convert.ToDouble(substrings[1]);
                    double z = Convert.ToDouble(substrings[2]);

                    double az = Convert.ToDouble(substrings[3]);
                    double el = Convert.ToDouble(substrings[4]);
                    double roll = Convert.ToDouble(substrings[5]);

                    DataRow row = data.Tables[0].NewRow();
                    // The id written here is a placeholder and is replaced below. Layer 99 is
                    // carried over to apendingDS unchanged.
                    row[0] = 1;
                    row[1] = 99;

     

                    row[2] = x;
                    row[3] = y;
                    row[4] = z;
                    row[5] = az;
                    row[6] = el;
                    row[7] = roll;
                    // Counter ends at one more than the number of lines read.
                    Counter++;

                    data.Tables[0].Rows.Add(row);

                }
                file.Close();

                // Finds the largest id in ds, which starts at 0 so that an empty table gives new
                // ids from 1. For example, with a highest id of 57, three imported lines become
                // ids 58, 59 and 60.
                int MaxId = 0;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    int code = Convert.ToInt32(ds.Tables[0].Rows[i][0]);
                    if (code >= MaxId)
                    {
                        MaxId = code;
                    }
                }

                for (int j = 0; j < data.Tables[0].Rows.Count; j++)
                {

                    // Rows are added and then addressed by index j, which works because the cloned
                    // table starts empty.
                    apendingDS.Tables[0].Rows.Add();
                    apendingDS.Tables[0].Rows[j][0] = MaxId + 1 + j;
                    // Copies columns 1 through 7 (layer, coordinates and angles); column 0 already
                    // has its new id.
                    for (int i = 1; i < data.Tables[0].Columns.Count; i++)
                    {
                        apendingDS.Tables[0].Rows[j][i] = data.Tables[0].Rows[j][i];

                    }

                }


                // Shows the first tab and redraws both the existing points and the appended ones
                // before fitting the view.
                tabControl1.SelectedIndex = 0;
                RedrawPoints(0);
                RedrawAppendingPoints();
                singleViewportLayout1.ZoomFit();
                singleViewportLayout1.Refresh();
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                singleViewportLayout1.ActionMode = actionType.Pan;
                PointData = true;
            };
            // These two lines run whether or not the dialog was confirmed, so tab 3 is the tab
            // left selected in either case.
            openFileDialog1.FilterIndex = 1;
            tabControl1.SelectedIndex = 3;
        }

          /// <summary>
          /// For each row tagged Reference, it measures the signed vertical gaps from the point to
          /// the surface mesh above and below it, writing them into columns 5 and 6 in place of
          /// their angle values.
          /// </summary>
          private void calculateAboveDistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {

            List<FullMeasuredPoint> FullMeasuredPointList = new List<FullMeasuredPoint>();
            FullMeasuredPointList.Clear();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Columns 5 and 6 are zeroed on every row first, so rows that are not Reference
                // points, or that get no usable hit, end with 0 in both.
                dr[5] = 0;
                dr[6] = 0;
                if (dr[8].ToString() == "Reference")
                {
                    int id = Convert.ToInt32(dr[0]);
                    int layer = Convert.ToInt32(dr[1]);
                    double x = Convert.ToDouble(dr[2]);
                    double y = Convert.ToDouble(dr[3]);
                    double z = Convert.ToDouble(dr[4]);


                    FullMeasuredPoint fmPoint = new FullMeasuredPoint(id, layer, x, y, z);
                    FullMeasuredPointList.Add(fmPoint);
                }

            }


            foreach (FullMeasuredPoint fmPoint in FullMeasuredPointList)
            {

                // The surface's vertices and triangles are copied again for each reference point;
                // the copies are only read.
                List<Point3D> VerticesList1 = new List<Point3D>();
                List<IndexTriangle> MeshTriangles1 = new List<IndexTriangle>();

                foreach (Point3D pt in surface.Vertices)
                {

                    VerticesList1.Add(pt);
                }

                foreach (IndexTriangle trgn in surface.Triangles)
                {

                    MeshTriangles1.Add(trgn);
                }

                List<double> intZ1 = new List<double>();
                foreach (IndexTriangle triangle in MeshTriangles1)
                {

                    Point3D p1 = new Point3D();
                    p1.X = VerticesList1[triangle.V1].X;
                    p1.Y = VerticesList1[triangle.V1].Y;
                    p1.Z = VerticesList1[triangle.V1].Z;

                    Point3D p2 = new Point3D();
                    p2.X = VerticesList1[triangle.V2].X;
                    p2.Y = VerticesList1[triangle.V2].Y;
                    p2.Z = VerticesList1[triangle.V2].Z;

                    Point3D p3 = new Point3D();
                    p3.X = VerticesList1[triangle.V3].X;
                    p3.Y = VerticesList1[triangle.V3].Y;
                    p3.Z = VerticesList1[triangle.V3].Z;

                    // The test segment is vertical through the point's X and Y, spanning Z from
                    // -100 to 2000, so surface parts outside that height range are never hit.
                    Segment3D segment = new Segment3D(new Point3D(fmPoint.X, fmPoint.Y, -100), new Point3D(fmPoint.X, fmPoint.Y, 2000));
                    Point3D intersPoint = new Point3D();
                    if (segment.IntersectWith(p1, p2, p3, ref intersPoint))
                    {

                        // Stores the intersection height minus the point height: negative for
                        // surface below the point and positive above. For example, with the point
                        // at z = 10 and the surface at z = 4, the stored value is -6.
                        intZ1.Add(intersPoint.Z - fmPoint.Z);
                    }



                }


                // Rows are matched by id, so every row sharing this id receives the same values.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {

                    if (Convert.ToInt32(dr[0]) == fmPoint.ID)
                    {
                        // With two hits the lower gap goes to column 5 and the higher to column 6.
                        // For example, hits at z = 4 and z = 25 for a point at z = 10 give -6 and
                        // 15.
                        if (intZ1.Count == 2)
                        {
                            dr[5] = Math.Min(intZ1[0], intZ1[1]);
                            dr[6] = Math.Max(intZ1[0], intZ1[1]);
                        }
                        // Zero hits, or three or more, leave both columns at the zero written
                        // earlier.
                        if (intZ1.Count == 1)
                        {
                            // With a single hit, the sign of the gap decides which column
                            // receives it, as with two hits.
                            if (intZ1[0] <= 0)
                            {
                                dr[5] = intZ1[0];
                            }
                            if (intZ1[0] > 0)
                            {
                                dr[6] = intZ1[0];
                            }


                        }
                    }

                }
            }

        }

        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
          
        /// <summary>
        /// Tags every selected grid row as a camera by writing "Camera" into its column 8 cell.
        /// </summary>
        private void cameraToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The last grid row is left out, which is the new-record row when the grid allows
            // adding rows.
            for (int i = 0; i < dataGridView1.RowCount - 1; i++)
            {
                if (dataGridView1.Rows[i].Selected)
                {
                    dataGridView1.Rows[i].Cells[8].Value = "Camera";
                }
            }
        }

        /// <summary>
        /// For each row not tagged Camera, it counts the cameras whose view cone contains the point
        /// and whose line of sight to it crosses no triangle of the surface mesh. The count is
        /// written into column 6 of that row.
        /// </summary>
        private void camerasToCylindersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<FullMeasuredPoint> FullMeasuredPointList = new List<FullMeasuredPoint>();

            // Every counted row must have a non-null column 8 value, because ToString is called on
            // it directly.
            for (int i = 0; i < dataGridView1.RowCount - 1; i++)
            {
                if (dataGridView1.Rows[i].Cells[8].Value.ToString() == "Camera" )
                {
                    int id = Convert.ToInt32(dataGridView1.Rows[i].Cells[0].Value);
                    int layer = Convert.ToInt32(dataGridView1.Rows[i].Cells[1].Value);
                    double x = Convert.ToDouble(dataGridView1.Rows[i].Cells[2].Value);
                    double y = Convert.ToDouble(dataGridView1.Rows[i].Cells[3].Value);
                    double z = Convert.ToDouble(dataGridView1.Rows[i].Cells[4].Value);
                    // Columns 5 to 7 are read as yaw, pitch and roll in degrees for the camera's
                    // pose.
                    double yaw = Convert.ToDouble(dataGridView1.Rows[i].Cells[5].Value);
                    double pitch = Convert.ToDouble(dataGridView1.Rows[i].Cells[6].Value);
                    double roll = Convert.ToDouble(dataGridView1.Rows[i].Cells[7].Value);


                    FullMeasuredPoint fmPoint = new FullMeasuredPoint(id, layer, x, y, z);
                    fmPoint.yaw = yaw;
                    fmPoint.pitch = pitch;
                    fmPoint.roll = roll;

                    FullMeasuredPointList.Add(fmPoint);
                }

            }



            for (int i = 0; i < dataGridView1.RowCount - 1; i++)
            {
                // Every row that is not a camera is tested against all the collected cameras, and
                // the count restarts at zero for each row.
                if (dataGridView1.Rows[i].Cells[8].Value.ToString() != "Camera")
                {

                    int camAmount = 0;
                   
                    foreach (FullMeasuredPoint fmPoint in FullMeasuredPointList)
                    {

                        
                        // A new cone is built for each camera and point pair. It runs from the
                        // origin to (600, 0, 0) with end radii 1 and 338, using 10 slices.
                        Mesh cone = Mesh.CreateCone(1, 338, new Point3D(0, 0, 0), new Point3D(600, 0, 0), 10);
                        Transformation tr = new Transformation();
                        Vector3D axe = new Vector3D(new Point3D(fmPoint.X, fmPoint.Y, fmPoint.Z), new Point3D(fmPoint.X, fmPoint.Y, fmPoint.Z + 100));

                        Vector3D axe2 = new Vector3D(new Point3D(fmPoint.X, fmPoint.Y, fmPoint.Z), new Point3D(fmPoint.X, fmPoint.Y + 100, fmPoint.Z));

                        Vector3D axe3 = new Vector3D(new Point3D(fmPoint.X, fmPoint.Y, fmPoint.Z), new Point3D(fmPoint.X + 100, fmPoint.Y, fmPoint.Z));


                        // The yaw in degrees becomes radians (90 becomes π/2) for a turn about the
                        // vertical axis through the camera. The two horizontal axes are turned
                        // with the cone so that the roll below uses the rotated Y direction.
                        tr.Rotation(2 * Math.PI * fmPoint.yaw / 360, axe);
                        cone.TransformBy(tr);
                        axe2.TransformBy(tr);                       
                        axe3.TransformBy(tr);

                        // The roll is offset by 90 degrees before the cone is turned about the
                        // rotated Y axis.
                        tr.Rotation(2*Math.PI*(fmPoint.roll +90)/360, axe2);
                        cone.TransformBy(tr);

                        // The last step moves the cone to the camera's position.
                        tr.Translation(fmPoint.X, fmPoint.Y, fmPoint.Z);
                        cone.TransformBy(tr);


                        double x = Convert.ToDouble(dataGridView1.Rows[i].Cells[2].Value);
                        double y = Convert.ToDouble(dataGridView1.Rows[i].Cells[3].Value);
                        double z = Convert.ToDouble(dataGridView1.Rows[i].Cells[4].Value);

                        Point3D ptPoint = new Point3D(x, y, z);
                        // First condition: the point must lie inside the posed cone.
                        bool IncludeI = cone.IsPointInside(ptPoint);
                        // The line-of-sight segment runs from the point to the camera and is
                        // tested against every surface triangle below.
                        Segment3D segment = new Segment3D(ptPoint, new Point3D(fmPoint.X, fmPoint.Y, fmPoint.Z));

                        List<Point3D> VerticesList1 = new List<Point3D>();
                        List<IndexTriangle> MeshTriangles1 = new List<IndexTriangle>();
                        foreach (Point3D pt in surface.Vertices)
                        {
                                VerticesList1.Add(pt);
                        }
                        foreach (IndexTriangle trgn in surface.Triangles)
                        {
                                MeshTriangles1.Add(trgn);
                        }

                        List<double> intZ1 = new List<double>();
                        int inSurface = 0;
                        foreach (IndexTriangle triangle in MeshTriangles1)
                        {

                            Point3D p1 = new Point3D();
                            p1.X = VerticesList1[triangle.V1].X;
                            p1.Y = VerticesList1[triangle.V1].Y;
                            p1.Z = VerticesList1[triangle.V1].Z;

                            Point3D p2 = new Point3D();
                            p2.X = VerticesList1[triangle.V2].X;
                            p2.Y = VerticesList1[triangle.V2].Y;
                            p2.Z = VerticesList1[triangle.V2].Z;

                            Point3D p3 = new Point3D();
                            p3.X = VerticesList1[triangle.V3].X;
                            p3.Y = VerticesList1[triangle.V3].Y;
                            p3.Z = VerticesList1[triangle.V3].Z;

                            Point3D intersPoint = new Point3D();
                            if (segment.IntersectWith(p1, p2, p3, ref intersPoint))
                            {

                                // A hit counts as blocking only when the point does not coincide
                                // with any vertex of that triangle, so a point sitting on a mesh
                                // vertex is not blocked by the triangles that share it.
                                if (ptPoint.DistanceTo(p1) > 0 && ptPoint.DistanceTo(p2) > 0 && ptPoint.DistanceTo(p3) > 0 ) 
                                 { inSurface++; }
                                                        
                            }



                        }

                        // A camera is counted only when the point is inside its cone and no
                        // surface triangle blocks the line between them.
                        if (IncludeI && inSurface == 0)
                        {
                            camAmount++;
                        }
                    }
                    // The camera count replaces the value held in column 6 of this row.
                    dataGridView1.Rows[i].Cells[6].Value = camAmount;


                }


            }


            // Invalidate only marks the viewport for repainting; the grid values are already set.
            singleViewportLayout1.Invalidate();
        }

        private void countCameraAmountForPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
        }


        /// <summary>
        /// Follows the designer pattern: the container of designer components is disposed only on
        /// an explicit Dispose, not during finalization, and then the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

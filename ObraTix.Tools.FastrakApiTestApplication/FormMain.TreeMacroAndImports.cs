/*
 * Menu handlers of the main digitizer window that load tree point tables from XML, build meshes
 * from them and report surface area and volume. The tree macro walks numbered XML files and
 * rebuilds the shared `ds` table and grid for each one. It then runs one mesh or solver path
 * chosen by a fixed switch value, measures the `surface` mesh and appends one tab-separated line
 * per tree to an output file. Other handlers import and export OBJ models, scale a column of `ds2`
 * before redrawing cylinders, append a second point set in `apendingDS` and align it to `ds` by
 * centroids, load coloured points from text, and reorder the `ds` layers by height. Most handlers
 * end by redrawing or refreshing the viewport so that it matches the tables.
 */
#region library imports
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using System.IO;
using System.Xml.Serialization;
using System.Timers;
#endregion

//import details

using devDept.Eyeshot;                                    // from Eyeshot reference
using devDept.Eyeshot.Entities;                           // from Eyeshot reference
using devDept.Eyeshot.Translators;                        // from Eyeshot reference
using devDept.Geometry;                                   // from Eyeshot reference

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Main Digitizer window, user control & model visualisation
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Macro with iterations - for future improvements in the processing capacity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void macroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With the value 4, each tree goes through the createMesh handler; only the value 1
            // takes the solver path below.
            int iRuns = 4; // selects which calculation is executed for each tree
            // The summary file is emptied once, before any tree is processed, so that it holds
            // only the lines appended by this run.
            File.WriteAllText("c:/temp/MyWork/digit/outputTotalTrees.txt", string.Empty);
            // The value of l becomes the tree number in the input file name, so files tree1NC.xml
            // through tree150NC.xml are tried in turn.
            for (int l = 1; l <= 150; l++)
            {

                // Process each file contained in your array. will run n times, for each single tree.
                for (int cnt = 1; cnt <= 3; cnt++)
                {

                    string input = "";

                    // Only case 1 builds a path. Cases 2 and 3 leave input empty, File.Exists
                    // returns false for it, and those passes do nothing.
                    switch (cnt)
                    {
                        case 1:
                            input = "c:/temp/mywork/digit/Tohoku/TohokuSite01/out/tree" + Convert.ToString(l) + "NC.xml ";
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }

                    if (File.Exists(input)) //if file exists
                    {

                        // Point mode is set here, as the file loader does it, before the table is
                        // rebuilt and redrawn.
                        WorkingWithPoints = true;
                        WorkingWithCylinder = false;
                        WorkingWithObjects = false;

                        #region load, read & plot xml file

                        ////////////////////////////////////////////////////////////////////////////////////
                        // Open the data xml and populate the table
                        //
                        DataSet ds2 = new DataSet();
                        dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

                        // ds is shared with the other handlers, so every row and then every table
                        // is removed before the fixed schema is built again for this tree.
                        ds.Clear();
                        while (ds.Tables.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];
                            if (ds.Tables.CanRemove(dt))
                                ds.Tables.Remove(dt);
                            else
                                MessageBox.Show("Cannot remove tables from Dataset");
                        }

                        // The first eight columns sit at fixed positions (id 0, layer 1, X to Z at
                        // 2 to 4, az, el and roll at 5 to 7). Other handlers read them by index,
                        // such as row[1] for the layer and row[4] for Z.
                        ds.Tables.Add();
                        ds.Tables[0].Columns.Add("id", typeof(int)); // ID
                        ds.Tables[0].Columns.Add("layer", typeof(int));
                        ds.Tables[0].Columns.Add("X", typeof(double));
                        ds.Tables[0].Columns.Add("Y", typeof(double));
                        ds.Tables[0].Columns.Add("Z", typeof(double));
                        ds.Tables[0].Columns.Add("az", typeof(double));
                        ds.Tables[0].Columns.Add("el", typeof(double));
                        ds.Tables[0].Columns.Add("roll", typeof(double));

                        ds2.ReadXml(input);

                        // Extra columns are named by position from the file. For example, a file
                        // with ten columns adds its ninth and tenth columns at indexes 8 and 9 as
                        // untyped columns. The file's first eight columns are therefore taken to
                        // be the fixed ones.
                        if (ds2.Tables[0].Columns.Count > ds.Tables[0].Columns.Count)
                        {
                            for (int y = ds.Tables[0].Columns.Count; y < ds2.Tables[0].Columns.Count; y++)
                            {
                                ds.Tables[0].Columns.Add(ds2.Tables[0].Columns[y].ColumnName);
                            }
                        }

                        // ImportRow copies each row into ds under ds's own schema, and the file's
                        // DataSet is not used afterwards.
                        foreach (DataRow row in ds2.Tables[0].Rows)
                        {
                            ds.Tables[0].ImportRow(row);
                        }
                        // Defines the size of the controls within the data table
                        bindingSource1.DataSource = ds.Tables[0];
                        dataGridView1.DataSource = bindingSource1;
                        // Only the id, layer and X to Z columns get fixed widths. Setting
                        // ValueType to Int32 on the first two makes the grid treat them as
                        // integers.
                        dataGridView1.Columns[0].Width = 40;
                        dataGridView1.Columns[0].ValueType = typeof(Int32);
                        dataGridView1.Columns[1].Width = 40;
                        dataGridView1.Columns[1].ValueType = typeof(Int32);
                        dataGridView1.Columns[2].Width = 90;
                        dataGridView1.Columns[3].Width = 90;
                        dataGridView1.Columns[4].Width = 90;
                        // The selection mode is set back to whole rows only after rebinding; it
                        // was set to RowHeaderSelect above, before the table was rebuilt.
                        dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                        dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                        dataGridView1.Update();
                        //
                        ///////////////////////////////////////////////////////////////////////////////
                        #region redraw
                        //
                        RedrawPoints(0);
                        singleViewportLayout1.ActionMode = actionType.SelectVisibleByPick; //start selection mode
                        singleViewportLayout1.ZoomFit();
                        #endregion
                        #endregion

                        //layers min & max
                        int iMinLayer = 999;
                        int iMaxLayer = 1;

                        #region determine layers
                        // The bounds come only from rows whose Caption is exactly "Stem". For
                        // example, Stem rows in layers 2, 3 and 5 give a minimum of 2 and a
                        // maximum of 5. A table without a Caption column falls back to layers 1
                        // through 7.
                        if (dataGridView1.Columns["Caption"] != null)
                        {
                            foreach (DataGridViewRow row in dataGridView1.Rows)
                            {
                                if (row.Cells["Caption"].Value != null && row.Cells["Caption"].Value.ToString() == "Stem")
                                {
                                    if (Convert.ToInt32(row.Cells["layer"].Value) < iMinLayer)
                                        iMinLayer = Convert.ToInt32(row.Cells["layer"].Value);
                                    if (Convert.ToInt32(row.Cells["layer"].Value) > iMaxLayer)
                                        iMaxLayer = Convert.ToInt32(row.Cells["layer"].Value);
                                }
                            }
                        }
                        else
                        {
                            iMinLayer = 1;
                            iMaxLayer = 7;
                        }
                        #endregion

                        // Cases 2 to 4 call the mesh menu handlers directly with a dummy sender.
                        // The area and volume code after the switch reads the surface member as
                        // these cases leave it.
                        switch (iRuns)
                        {
                            case 1:
                                //
                                #region for LP, 1st
                                if (File.Exists("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol"))
                                {
                                    // The combined solution file is deleted first, because each
                                    // layer's result is appended to it below.
                                    File.Delete("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol");
                                }
                                // One LP is solved per adjacent layer pair. For example, layers 1
                                // to 4 give the pairs (1,2), (2,3) and (3,4) and the result files
                                // riesko1.sol through riesko3.sol.
                                for (int l2 = iMinLayer; l2 < iMaxLayer; l2++)
                                {
                                    CreateLP(l2, l2 + 1, "c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\output2.lp");

                                    // The external solver is started with eight threads. It reads
                                    // the LP that CreateLP just wrote and writes its result to a
                                    // file named after the lower layer.
                                    System.Diagnostics.Process solver3 = System.Diagnostics.Process.Start("c://gurobi550//win64//bin//gurobi_cl.exe",
                                                        "Threads=8 ResultFile=c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko" + Convert.ToString(l2) + ".sol c://temp//mywork//digit//okinawa//itaji//out//output2.lp");
                                    // WaitForExit blocks until the solver ends, so the result file
                                    // exists before it is read and the next CreateLP call cannot
                                    // overwrite output2.lp while the solver still uses it.
                                    solver3.WaitForExit();

                                    // The per-layer result is copied onto the end of riesko.sol,
                                    // so the combined file lists the layer pairs in ascending
                                    // order.
                                    using (Stream inputStreamLog = File.OpenRead("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko" + Convert.ToString(l2) + ".sol"))
                                    {
                                        using (Stream inputStream = new FileStream("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol", FileMode.Append, FileAccess.Write, FileShare.None))
                                        {
                                            inputStreamLog.CopyTo(inputStream);
                                            inputStreamLog.Close();
                                        }
                                    }
                                }

                                // The combined file of all layer pairs is read back in a single
                                // call, after the last pair has been solved.
                                ImportSolutionSmooth("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol");
                                #endregion
                                //
                                break;

                            case 2:
                                createMesh3ToolStripMenuItem_Click(new object(), new EventArgs());
                                break;

                            case 3:
                                createMesh2ToolStripMenuItem_Click(new object(), new EventArgs());
                                break;
                            case 4:
                                createMeshToolStripMenuItem_Click(new object(), new EventArgs());
                                break;
                        }

                        //area calculations
                        double sumArea = 0;

                        // The surface area is the sum of the areas of all triangles of the mesh,
                        // with each triangle's three corners looked up by vertex index.
                        foreach (IndexTriangle t in surface.Triangles)
                        {
                            Point3D v1 = surface.Vertices[t.V1];
                            Point3D v2 = surface.Vertices[t.V2];
                            Point3D v3 = surface.Vertices[t.V3];

                            sumArea += Triangle.Area(v1, v2, v3);
                        }


                        // The volume comes from the same vertices and triangles. Math.Abs below
                        // reports its size whatever its sign.
                        VolumeProperties vp = new VolumeProperties(surface.Vertices, surface.Triangles);
                        double volume = vp.Volume;

                        // The dialog is modal, so the macro stops at each tree until it is closed.
                        // The line written next holds ShapeVisualValue.Value as it is at that
                        // moment.
                        using (ShapeValuation shapeValue = new ShapeValuation())
                        {
                            shapeValue.ShowDialog(this);
                        }

                        // Each line holds the input path, the area, the volume and the shape
                        // value, separated by tabs, with the two numbers rounded to two decimals
                        // (for example, an area of 12.345 is written as 12.35).
                        string Content = input + " \t " + String.Format("{0:0.00}", sumArea) + " \t " + String.Format("{0:0.00}", Math.Abs(volume)) + " \t " + ShapeVisualValue.Value.ToString() + Environment.NewLine;
                        File.AppendAllText("c:/temp/MyWork/digit/outputTotalTrees.txt", Content);

                    } //exists;

                }//trees;

            }//loop;

        }

        /// <summary>
        /// Opens the same modal shape dialog as the macro, without loading or measuring anything.
        /// </summary>
        private void asdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ShapeValuation shapeValue = new ShapeValuation())
            {
                shapeValue.ShowDialog(this);
            }
        }

        /// <summary>
        /// Multiplies every non-empty value in column 8 of ds2 by 0.8 and then redraws the
        /// cylinders. Each click scales the values again, so two clicks turn 0.5 into 0.32.
        /// </summary>
        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            double xyz;
            foreach (DataRow row in ds2.Tables[0].Rows)
            {
                if (row[8].ToString() != "")
                {
                    xyz = 0;
                    // If parsing fails, xyz stays 0, so a non-numeric cell is written back as 0.
                    double.TryParse(row[8].ToString(), out xyz);
                    row[8] = xyz * 0.8;
                }
            }
            RedrawCylinders(0, null, 2008);
        }

        /// <summary>
        /// Does the same scaling as toolStripMenuItem14; only the last argument given to
        /// RedrawCylinders differs.
        /// </summary>
        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            double xyz;
            foreach (DataRow row in ds2.Tables[0].Rows)
            {
                if (row[8].ToString() != "")
                {
                    xyz = 0;
                    double.TryParse(row[8].ToString(), out xyz);
                    row[8] = xyz * 0.8;
                }
            }
            RedrawCylinders(0, null, 2007);
        }

        /// <summary>
        /// Does the same scaling as toolStripMenuItem14; only the last argument given to
        /// RedrawCylinders differs.
        /// </summary>
        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            double xyz;
            foreach (DataRow row in ds2.Tables[0].Rows)
            {
                if (row[8].ToString() != "")
                {
                    xyz = 0;
                    double.TryParse(row[8].ToString(), out xyz);
                    row[8] = xyz * 0.8;
                }
            }
            RedrawCylinders(0, null, 2006);
        }

        /// <summary>
        /// Redraws the cylinders without scaling column 8.
        /// </summary>
        private void toolStripMenuItem17_Click(object sender, EventArgs e)
        {
            RedrawCylinders(0, null, 2005);
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Filter index 3 selects the dialog's third filter. It is set back to 1 afterwards, even
        /// on cancel, so that other handlers open with the default filter.
        /// </summary>
        private void importModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.FilterIndex = 3;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ReadOBJ readOBJ = new ReadOBJ(openFileDialog1.FileName);
                // DoWork runs the OBJ reader, and only then does AddToScene put the entities it
                // read into the viewport.
                singleViewportLayout1.DoWork(readOBJ);
                readOBJ.AddToScene(singleViewportLayout1);

                // The title takes the model's file name and the view switches to object mode.
                ActiveForm.Text = openFileDialog1.FileName.ToString();
                WorkingWithObjects = true;
                WorkingWithPoints = false;
                WorkingWithCylinder = false;
            }
            openFileDialog1.FilterIndex = 1;
            singleViewportLayout1.ZoomFit();
            singleViewportLayout1.Invalidate();
            singleViewportLayout1.Refresh();
        }

        /// <summary>
        /// Only entities whose exact runtime type is Mesh are measured; a subclass fails the
        /// GetType comparison. Each such mesh gets a material name and its own message box.
        /// </summary>
        private void objectVolumeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double sumArea = 0;
            foreach (Entity entity in singleViewportLayout1.Entities)
            {
                if (entity.GetType() == typeof(Mesh))
                {
                    Mesh msh = (Mesh)entity;
                    entity.MaterialName = Material.Magnesium.ToString();

                    // The area of this mesh, summed over its triangles as the tree macro does.
                    sumArea = 0;
                    foreach (IndexTriangle t in msh.Triangles)
                    {
                        sumArea += Triangle.Area(msh.Vertices[t.V1], msh.Vertices[t.V2], msh.Vertices[t.V3]);
                    }

                    VolumeProperties vp = new VolumeProperties(msh.Vertices, msh.Triangles);
                    double volume = vp.Volume;
                    MessageBox.Show("surface: " + String.Format("{0:0.00}", sumArea) + ", volume:" + String.Format("{0:0.00}", Math.Abs(volume)));

                }

            }

        }

        /// <summary>
        /// Button added for future potential improvements - currently unused
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button20_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unused button for future implementations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unused button for future implementations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Potentially unused component - cutting of the point cloud on the orthogonal directions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cutNorthEastSouthWestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The four cuts run one after another, in the order 1 to 4, on the same data.
            CutNorthSouth(1);
            CutNorthSouth(2);
            CutNorthSouth(3);
            CutNorthSouth(4);
        }


        /// <summary>
        /// Additional components for creating a digital twin through multiple readings of an individual scene
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void appendPointsXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Point mode is set before the dialog opens, so the mode changes even when the dialog
            // is cancelled.
            openFileDialog1.FilterIndex = 1;
            WorkingWithPoints = true;
            WorkingWithCylinder = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                DataSet dsExt = new DataSet();
                //Current dataset must be cleaned before the next series of points are appended
                apendingDS.Clear();
                // The new apendingDS has ds's columns but no rows, so appended rows follow the
                // schema of the main table. The rows stay out of ds and are drawn separately.
                apendingDS = ds.Clone(); //copy schema of dataset but not the value

                dsExt.ReadXml(openFileDialog1.FileName);

                Int32 maxNameIndex = 0;

                //getting id
                {
                    // maxNameIndex ends at the largest id in ds, or 0 if ds is empty. For example,
                    // with ids up to 120 and a file of three rows, the new ids are 121, 122 and
                    // 123.
                    for (int y = 0; y < ds.Tables[0].Rows.Count; y++)
                    {
                        Int32 id = Convert.ToInt32(ds.Tables[0].Rows[y][0]);
                        if (id >= maxNameIndex)
                            maxNameIndex = id;
                    }
                }
                for (int y = 0; y < dsExt.Tables[0].Rows.Count; y++)
                {
                    apendingDS.Tables[0].Rows.Add();

                    apendingDS.Tables[0].Rows[y][0] = maxNameIndex + 1 + y; //copy id name

                    // Values are copied by column position from index 1, so the file's columns
                    // must be in ds's order. The file's own id column is not copied.
                    for (int x = 1; x < dsExt.Tables[0].Columns.Count; x++)
                        apendingDS.Tables[0].Rows[y][x] = dsExt.Tables[0].Rows[y][x];
                }

                tabControl1.SelectedIndex = 0;
                RedrawPoints(0);
                RedrawAppendingPoints();
                singleViewportLayout1.ZoomFit();
                singleViewportLayout1.Refresh();
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                singleViewportLayout1.ActionMode = actionType.SelectVisibleByPickWindow;
                // The grid tab is shown while the viewport refreshes, and the view then ends on
                // tab 3, including when the dialog is cancelled.
                PointData = true;
            }

            openFileDialog1.FilterIndex = 1;

            tabControl1.SelectedIndex = 3;
        }

        /// <summary>
        /// Moves every row of apendingDS so that the centroid of its "point" rows lands on the
        /// centroid of ds's "point" rows. For example, centroids (10,0,0) and (7,2,0) give a shift
        /// of (3,-2,0).
        /// </summary>
        private void findBestFitOfPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Point3D> originPoints = new List<Point3D>();

            double origSx = 0;
            double origSy = 0;
            double origSz = 0;

            //based on the set of points the initial point cloud will be translated
            //the shifting matches the calculated centroid which will be used to realign the external point cloud 

            {
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    // The Caption match is a case-sensitive substring test, so any caption that
                    // contains "point" counts. Both tables must have a Caption column.
                    if (ds.Tables[0].Rows[j]["Caption"].ToString().Contains("point"))
                    {
                        originPoints.Add(new Point3D(Convert.ToDouble(ds.Tables[0].Rows[j]["x"]), Convert.ToDouble(ds.Tables[0].Rows[j]["y"]), Convert.ToDouble(ds.Tables[0].Rows[j]["z"])));
                        origSx = origSx + Convert.ToDouble(ds.Tables[0].Rows[j]["x"]);
                        origSy = origSy + Convert.ToDouble(ds.Tables[0].Rows[j]["y"]);
                        origSz = origSz + Convert.ToDouble(ds.Tables[0].Rows[j]["z"]);
                    }
                }
            }

            // The centroids are matched only when both tables hold "point" rows; otherwise the
            // appended rows stay where they are.
            origSx = origSx / originPoints.Count;
            origSy = origSy / originPoints.Count;
            origSz = origSz / originPoints.Count;

            List<Point3D> pointsTarget = new List<Point3D>();

            double targetSx = 0;
            double targetSy = 0;
            double targetSz = 0;

            {
                for (int j2 = 0; j2 < apendingDS.Tables[0].Rows.Count; j2++)
                {
                    if (apendingDS.Tables[0].Rows[j2]["Caption"].ToString().Contains("point"))
                    {
                        pointsTarget.Add(new Point3D(Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["x"]), Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["y"]), Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["z"])));
                        targetSx = targetSx + Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["x"]);
                        targetSy = targetSy + Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["y"]);
                        targetSz = targetSz + Convert.ToDouble(apendingDS.Tables[0].Rows[j2]["z"]);
                    }
                }
            }
            targetSx = targetSx / pointsTarget.Count;
            targetSy = targetSy / pointsTarget.Count;
            targetSz = targetSz / pointsTarget.Count;
            // With an empty list, the division above gives NaN rather than an exception, and this
            // test returns before any row is moved.
            if (originPoints.Count == 0 || pointsTarget.Count == 0)
                return;

            double dx = 0;
            double dy = 0;
            double dz = 0;

            Transformation myTranslationTranform = new Transformation();
            dx = origSx - targetSx;
            dy = origSy - targetSy;
            dz = origSz - targetSz;
            myTranslationTranform.Translation(dx, dy, dz);
            {
                // The shift is applied to every appended row, not only to the "point" rows used
                // for the centroid.
                foreach (DataRow row in apendingDS.Tables[0].Rows)
                {
                    Point3D p = new Point3D(Convert.ToDouble(row["x"]), Convert.ToDouble(row["y"]), Convert.ToDouble(row["z"]));
                    p.TransformBy(myTranslationTranform);
                    row["x"] = p.X;
                    row["y"] = p.Y;
                    row["z"] = p.Z;
                }
            }

            RedrawPoints(0);
            RedrawAppendingPoints();

            //loop for future implementations with automation of checking the best match for external scans to the primary taken ones
            {
                Int32 count;
                for (count = 1; count <= 360; count++)
                    myTranslationTranform.Rotation(2 * Math.PI * (count) / 360, Vector3D.AxisZ);

            }

        }

        /// <summary>
        /// Loads one coloured point per text line into the coloredPoints member and adds a joint
        /// entity to the viewport for each point.
        /// </summary>
        private void importPointsFromTxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String linepts;

            double minx = Double.MaxValue; //storing variables for derivation of max/min coordinates on the xy plane.
            double miny = Double.MaxValue;
            double maxx = Double.MinValue;
            double maxy = Double.MinValue;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                StreamReader file = new StreamReader(openFileDialog1.FileName);

                // The lines are counted in a separate pass, so that the array has exactly one slot
                // per line before parsing starts.
                int count_line = File.ReadLines(openFileDialog1.FileName).Count();
                //
                Array.Resize(ref coloredPoints, count_line);
                //
                Int32 count = 0;
                while ((linepts = file.ReadLine()) != null)
                {
                    // Each line must hold x, y, z, red, green and blue separated by a single comma
                    // or a single space. An empty field, as from ", ", makes Convert throw. Colour
                    // values outside 0 to 255 overflow the Byte conversion.
                    string[] lineSep = linepts.Split(new char[] { ',', ' ' });
                    double x = Convert.ToDouble(lineSep[0]);
                    double y = Convert.ToDouble(lineSep[1]);
                    double z = Convert.ToDouble(lineSep[2]);
                    Byte red = Convert.ToByte(lineSep[3]);
                    Byte green = Convert.ToByte(lineSep[4]);
                    Byte blue = Convert.ToByte(lineSep[5]);

                    if (minx > x) minx = x;
                    if (miny > y) miny = y;
                    if (maxx < x) maxx = x;
                    if (maxy < y) maxy = y;


                    Point3D p = new Point3D(x, y, z);

                    coloredPoints[count] = new PointRGB(p.X, p.Y, p.Z, red, green, blue);

                    count++;
                }

                // The loop runs over the whole array, which matches the number of points read only
                // when every line parsed.
                foreach (Point3D p in coloredPoints)
                {
                    Joint joint = new Joint(p, 0.01, 1);
                    singleViewportLayout1.Entities.Add(joint);
                }

                file.Close();

                singleViewportLayout1.Invalidate();

            }
        }

        /// <summary>
        /// Shows the lowest and highest Z of each mesh's bounding box, one message box per entity
        /// whose type is exactly Mesh.
        /// </summary>
        private void getMaxDisToolStripMenuItem_Click(object sender, EventArgs e)
        {

            foreach (Entity entity in singleViewportLayout1.Entities)
            {
                if (entity.GetType() == typeof(Mesh))
                {
                    double maxix = entity.BoxMax.Z;
                    double minix = entity.BoxMin.Z;

                    MessageBox.Show("Min Z: " + minix.ToString() + ", Max Z: " + maxix.ToString());
                }
            }
        }

        /// <summary>
        /// Filter index 3 selects the dialog's third filter, as in the OBJ import, and it is set
        /// back to 1 afterwards.
        /// </summary>
        private void saveModelFileOBJToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FilterIndex = 3;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                singleViewportLayout1.WriteOBJ(saveFileDialog1.FileName, true);
            }
            saveFileDialog1.FilterIndex = 1;
        }

        /// <summary>
        /// Renumbers the layers of ds from the highest Stem layer down to the lowest. Rows of
        /// layers that have no Stem row follow in one last layer, and every id is renumbered in the
        /// new order.
        /// </summary>
        private void organizeTableToolStripMenuItem_Click(object sender, EventArgs e)
        {

            List<LLayers> layers = new List<LLayers>();
            int layer;
            Boolean tagged;
            //
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Layers go through Int16, so a layer value outside its range throws here.
                layer = Convert.ToInt16(row[1]);
                tagged = false;

                foreach (LLayers lay1 in layers)
                {
                    if (lay1.Value == Convert.ToInt16(row[1]))
                        tagged = true;
                }
                // A layer is recorded at its first Stem row only. Its avgheight is that row's Z
                // (column 4), not an average over the layer.
                if ((tagged != true) && (row[8].ToString() == "Stem"))
                {

                    LLayers lay1 = new LLayers();
                    lay1.Value = layer;
                    double z2 = Convert.ToDouble(row[4]);
                    lay1.avgheight = z2;
                    layers.Add(lay1);
                }
            }


            // Sorting by descending height gives the highest Stem layer the new layer number 1.
            var sortedLayers = layers
                .OrderByDescending(llayers => llayers.avgheight)
                .ToList();

            {
                // Clone copies only the schema, so dsExt starts empty and collects the rows in
                // their new order.
                DataSet dsExt = ds.Clone();
                {

                    // For example, stem layers at heights 0.5, 2.0 and 1.2 become layers 3, 1 and
                    // 2, and the rows of all other layers go to layer 4. Ids are renumbered 1, 2, 3... in
                    // output order.
                    int counter2 = 1;// layer number given to the first group of rows.
                    int y2 = 1;

                    //2nd phase - the ordered stem is copied first
                    for (int y1 = 0; y1 < sortedLayers.Count; y1++)
                    {
                        // The whole table is scanned for each sorted layer, so every row of that
                        // layer is copied, the non-Stem rows as well.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            Int16 xl = Convert.ToInt16(row[1]);
                            if (xl == sortedLayers[y1].Value)
                            {
                                dsExt.Tables[0].ImportRow(row);
                                dsExt.Tables[0].Rows[dsExt.Tables[0].Rows.Count - 1][0] = y2;
                                dsExt.Tables[0].Rows[dsExt.Tables[0].Rows.Count - 1][1] = counter2;
                                y2++;
                            }
                        }
                        counter2++;
                    }

                    //3rd phase - the remaining part copy additional parts (the rows of layers
                    // without a Stem row, which the 2nd phase did not copy)
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (!layers.Exists(lay1 => lay1.Value == Convert.ToInt16(row[1])))
                        {
                            dsExt.Tables[0].ImportRow(row);
                            dsExt.Tables[0].Rows[dsExt.Tables[0].Rows.Count - 1][0] = y2;
                            dsExt.Tables[0].Rows[dsExt.Tables[0].Rows.Count - 1][1] = counter2;
                            y2++;
                        }
                    }

                    //4th phase repopulate ds.Tables[0]
                    ds.Tables[0].Clear();

                    foreach (DataRow row in dsExt.Tables[0].Rows)
                    {
                        ds.Tables[0].ImportRow(row);
                    }
                    dataGridView1.Refresh();
                    RedrawPoints(0);

                }
            }

        }
    }

}

/*
 * Slices a loaded mesh or surface into horizontal cuts, stages imported cylinder rows in
 * apendingDS, moves or turns them, and merges them into the main tables. Point rows live in
 * ds.Tables[0] and cylinder rows in ds2.Tables[0]. The two import handlers clone ds2's schema into
 * apendingDS and set the WorkingWith flags, which later handlers read to choose which table to
 * edit and which redraw to call. The translate and rotate buttons change rows in place, and
 * button9_Click merges apendingDS into ds or ds2. After each data change a handler calls
 * RedrawPoints, RedrawCylinders or RedrawAppendingCylinders so the viewport matches the tables.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ObraTix.Polhemus.Fastrak;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Media;


namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Adds a run of "Cut" rows to ds, one batch per horizontal plane at Z = 20, 30, 40 and so
        /// on. In object mode it cuts a Mesh from the viewport up to the mesh's top. Otherwise it
        /// cuts the surface field up to the lowest Z of the lowest "Stem" layer.
        /// </summary>
        private void processOneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkingWithObjects)
            {
                Plane pl = new Plane();

                Mesh m = new Mesh();

                double minZ = Double.MaxValue;
                double maxZ = -500;

                // Every Mesh widens the Z range, but m ends as a clone of the last Mesh met. With
                // several meshes the planes span all of them while only that last one is cut.
                foreach (Entity en in singleViewportLayout1.Entities)
                {
                    if (en.GetType() == typeof(Mesh))
                    {
                        foreach (Point3D p in en.Vertices)
                        {
                            if (minZ > p.Z) minZ = p.Z;
                            if (maxZ < p.Z) maxZ = p.Z;
                        }
                        m = (Mesh)en.Clone();
                    }
                }
                // Example: a top point at Z 87.4 gives max 87, so planes are laid at Z 20, 30, 40,
                // 50, 60, 70 and 80.
                int max = (int)Math.Floor(maxZ);
                int cut = 1;
                // The rows built below write a caption into column 8, so a ninth column is added
                // when the table has fewer than nine.
                if (ds.Tables[0].Columns.Count < 9)

                    ds.Tables[0].Columns.Add("Caption", typeof(String));

              
                for (int i = 20; i <= max; i = i + 10)
                {
                    // Three non-collinear points at height i define the plane z = i, parallel to
                    // XY, so each section is a level contour of the mesh.
                    pl.CreateFromPoints(new Point3D(0, 0, i), new Point3D(500, 0, i), new Point3D(500, 50, i));
                    Point3D[][] sec = new Point3D[1][];
                    
                    
                    int index = 0;
                    double len = 0;
                    // A cut that meets no part of the mesh (below its lowest point) gives no row.
                    if (m.Section(pl.Equation).Count() == 0)
                        continue;
                    // Keeps the index of the longest section curve. The comparison is strict, so
                    // on equal lengths the earlier curve wins, and if every length is 0 index
                    // stays 0.
                    for (int jj = 0; jj < m.Section(pl.Equation).Count(); jj++)
                    {
                        if (m.Section(pl.Equation)[jj].Length() > len)
                        {
                            len = m.Section(pl.Equation)[jj].Length();
                            index = jj;
                        }
                    }
                    
                    // Samples only the longest curve, asking Eyeshot for points spaced by 20 units
                    // of length along it, so short side loops at the same height give no rows.
                    sec[0] = m.Section(pl.Equation)[index].GetPointsByLength(20);


                    // New row ids continue from the grid's current row count and rise by one for
                    // each point added, so each cut's rows carry consecutive ids.
                    int row = dataGridView1.Rows.Count;    

                    for (int j = 0; j < sec[0].Count(); j++)
                    {
                        if (sec[0][j] != null)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            // Row layout used across this file: 0 id, 1 layer, 2 to 4 X Y Z, 5 to
                            // 7 zero, 8 caption. The layer is 200 + cut. A plane skipped by the
                            // continue above does not advance cut, so the first plane that meets
                            // the mesh gets 201, the next 202, with no gaps.
                            dr[0] = row;
                            dr[1] = 200 + cut;
                            dr[2] = sec[0][j].X;
                            dr[3] = sec[0][j].Y;
                            dr[4] = sec[0][j].Z;
                            dr[5] = 0;
                            dr[6] = 0;

                            dr[7] = 0;

                            dr[8] = "Cut";

                            row++;

                            // dr is declared inside the loop, so each lambda captures its own row.
                            // AddRows receives the grid and table along with the action that adds
                            // it.
                            AddRows(dataGridView1, ds.Tables[0], () => ds.Tables[0].Rows.Add(dr));
                        }
                    }

                    cut++;
                }

                // Repaints the point layer so the new cut rows show in the viewport.
                RedrawPoints(LayerToShow);
                singleViewportLayout1.Refresh();
            }
            else
            {
                // Surface branch: the height limit comes from the grid rows rather than from
                // geometry.
                Plane pl = new Plane();



                int cut = 1;
                int min = 999, max = 1;
                // With a Caption column, min and max become the lowest and highest layer among
                // rows captioned "Stem". If no row is "Stem", they keep 999 and 1. Without the
                // column, layers 1 to 7 are assumed.
                if (dataGridView1.Columns["Caption"] != null)
                {
                    foreach (DataGridViewRow myrow in dataGridView1.Rows)
                    {
                        if (myrow.Cells["Caption"].Value != null && myrow.Cells["Caption"].Value.ToString() == "Stem")
                        {


                            if (Convert.ToInt32(myrow.Cells["layer"].Value) < min)
                                min = Convert.ToInt32(myrow.Cells["layer"].Value);
                            if (Convert.ToInt32(myrow.Cells["layer"].Value) > max)
                                max = Convert.ToInt32(myrow.Cells["layer"].Value);

                        }
                    }
                }
                else
                {
                    min = 1;
                    max = 7;
                }

                double zp = Double.MaxValue;
                double zl = -500;

                // Column 1 holds the layer and column 4 the Z. zp ends as the lowest Z among rows
                // in layer min, and that value bounds the cut heights below.
                foreach (DataGridViewRow myrow in dataGridView1.Rows)
                {
                    int n = Convert.ToInt32(myrow.Cells[1].Value);
                    if (n == min)
                    {
                        double z = Convert.ToDouble(myrow.Cells[4].Value);
                        if (z < zp)
                            zp = z;
                    }
                    if (n == max)
                    {
                        double z = Convert.ToDouble(myrow.Cells[4].Value);
                        if (z > zl)
                            zl = z;

                    }
                }


                // Example: zp 45.8 floors to 45, giving planes at Z 20, 30 and 40. A zp under 20
                // gives no cuts at all.
                int max2 = (int)Math.Floor(zp);
                for (int i = 20; i <= max2; i = i + 10)
                {
                    pl.CreateFromPoints(new Point3D(0, 0, i), new Point3D(500, 0, i), new Point3D(500, 50, i));



                    Point3D[][] sec = new Point3D[1][];
                    if (surface.Section(pl.Equation).Count() == 0)
                        continue;
                    // Only the first section curve is used, sampled every 0.5 units of length, so
                    // a surface cut yields far denser points than the 20-unit mesh sampling.
                    sec[0] = surface.Section(pl.Equation)[0].GetPointsByLength(0.5);


                    int row = dataGridView1.Rows.Count;
                    for (int j = 0; j < sec[0].Count(); j++)
                    {
                        if (sec[0][j] != null)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            dr[0] = row;
                            dr[1] = 200 + cut;
                            dr[2] = sec[0][j].X;
                            dr[3] = sec[0][j].Y;
                            dr[4] = sec[0][j].Z;
                            dr[5] = 0;
                            dr[6] = 0;

                            dr[7] = 0;

                            dr[8] = "Cut";

                            row++;

                            AddRows(dataGridView1, ds.Tables[0], () => ds.Tables[0].Rows.Add(dr));
                        }
                    }

                    cut++;
                }

                RedrawPoints(LayerToShow);
                singleViewportLayout1.Refresh();
            }
        }

        /// <summary>
        /// Groups the cut points by layer and passes each group's X Y Z to FindAssymetry. Layers
        /// are read from ds, but the points are read from dataGridView1, so the grid has to show
        /// the rows of that table.
        /// </summary>
        private void allAssymetriesToolStripMenuItem_Click(object sender, EventArgs e)
        {

            List<int> pocalayers = new List<int>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The IndexOf test keeps pocalayers free of duplicates, in order of first
                // appearance, and only rows captioned "Cut" count.
                if (pocalayers.IndexOf(Convert.ToInt32(row[1])) == -1 && row[8].ToString() == "Cut")
                    pocalayers.Add(Convert.ToInt32(row[1]));
            }

            this.dataGridView1.ClearSelection();

            foreach (int layer in pocalayers)
            {
                List<Point3D> cutpoints = new List<Point3D>();
                foreach (DataGridViewRow myrow in dataGridView1.Rows)
                {

                    // Matching is by text: the cell value is compared with layer.ToString(), so a
                    // cell holding 201 matches layer 201. Rows with an empty layer cell are
                    // skipped.
                    if (myrow.Cells[1].Value != null)
                        if (myrow.Cells[1].Value.ToString() == layer.ToString())
                        {
                            Int16 idd = Convert.ToInt16(myrow.Cells[0].Value);
                            double x = Convert.ToDouble(myrow.Cells[2].Value);
                            double y = Convert.ToDouble(myrow.Cells[3].Value);
                            double z = Convert.ToDouble(myrow.Cells[4].Value);

                            cutpoints.Add(new Point3D(x, y, z));

                        }

                }
                FindAssymetry(cutpoints);
            }
        }

        /// <summary>
        /// Removes every cylinder whose diameter in column 8 is at or below diameterToRemove, after
        /// showing how many will go. Rows are gathered first and removed afterwards, because
        /// changing a DataRowCollection while a foreach walks it throws InvalidOperationException.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<DataRow> rowsToRemove = new List<DataRow>();
            foreach (DataRow dr in ds2.Tables[0].Rows)
            {
                double diameter = Convert.ToDouble(dr[8]);
                if (diameter <= diameterToRemove)
                {
                    rowsToRemove.Add(dr);
                }
            }
            MessageBox.Show(rowsToRemove.Count.ToString());
            foreach (DataRow row in rowsToRemove)
            {
                ds2.Tables[0].Rows.Remove(row);
            }
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            // The threshold grows by 0.2 on each click. Starting from 0.5, repeated clicks remove
            // diameters up to 0.5, then 0.7, then 0.9.
            diameterToRemove += 0.2;
        }

        /// <summary>
        /// Redraws the cylinders, passing the control's value as the first argument, with the same
        /// id filter the other redraws use.
        /// </summary>
        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            RedrawCylinders((double)numericUpDown2.Value, SelectedIDsList.IDlist, 0);
        }

        /// <summary>
        /// Imports a tab-separated cylinder file into apendingDS without touching ds2, so it can be
        /// placed before merging. Each file row gets a new id above the highest id in ds2, and file
        /// columns shift one place right. Example: highest id 57 and three file rows give ids 58,
        /// 59 and 60, with file column 0 landing in column 1.
        /// </summary>
        private void importPfdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.FilterIndex = 2;
            WorkingWithPoints = false;
            WorkingWithCylinder = true;
            WorkingWithObjects = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {

                //tady natahnu data
                apendingDS.Clear();
                // The appended table takes the schema of the cylinder table so that the merge in
                // button9_Click matches columns; a session that never polled builds that table here.
                if (ds2.Tables.Count == 0)
                    CreateCylinderTable();
                // DataSet.Clone copies tables and columns but no rows, so apendingDS starts empty
                // and row i below matches file row i.
                apendingDS = ds2.Clone();


                // This local ds hides the form's ds field for the rest of the method, so the point
                // table is not touched here.
                DataSet ds = TextToDataSet.Convert(openFileDialog1.FileName.ToString(), "MyNewTable", "\t");
                int maxRow = 0;
                // An empty cylinder table leaves maxRow at 0, so the first imported row gets id 1.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    int rownu = Convert.ToInt32(ds2.Tables[0].Rows[i][0]);
                    if (rownu >= maxRow)
                        maxRow = rownu;
                }
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Rows.Add with no values appends a row of defaults, which is filled by index
                    // right after.
                    apendingDS.Tables[0].Rows.Add();
                    apendingDS.Tables[0].Rows[i][0] = maxRow + 1 + i;
                    for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                    {
                        apendingDS.Tables[0].Rows[i][j + 1] = ds.Tables[0].Rows[i][j];
                    }
                }

                // The tab switches to 1 while the data is shown. Because of the lines after the
                // if, the filter index returns to 1 and the tab to 3 even when the dialog is
                // cancelled.
                tabControl1.SelectedIndex = 1;

                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                RedrawAppendingCylinders();

                singleViewportLayout1.ZoomFit();
                singleViewportLayout1.Refresh();
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                singleViewportLayout1.ActionMode = actionType.SelectZoomWindow;
                // Set only once a file has been loaded.
                CylinderData = true;
            }
            openFileDialog1.FilterIndex = 1;
            tabControl1.SelectedIndex = 3;
        }

        /// <summary>
        /// Moves things along an axis by the step in numericUpDown4: axis 1, 2, 3 is X, Y, Z and
        /// direction is +1 or -1. ObjectCheckbox takes priority and moves mesh entities. Next,
        /// checkBox1 moves every row of ds. Otherwise the rows of apendingDS are moved.
        /// </summary>
        public void TranslateAppendCylinders(int TranslationAxis, int direction)
        {
            if (ObjectCheckbox.Checked)
            {
                foreach (Entity en in singleViewportLayout1.Entities)
                {
                    if (en.GetType() == typeof(Mesh))
                    {
                        Transformation tr = new Transformation();

                        // Example: with numericUpDown4 at 5, button18 calls (1, -1) and each mesh
                        // moves by -5 along X.
                        double v = Convert.ToDouble(numericUpDown4.Value);

                        switch (TranslationAxis)
                        {
                            case 1:
                                tr.Translation(v * direction, 0, 0);
                                break;
                            case 2:
                                tr.Translation(0, v * direction, 0);
                                break;
                            case 3:
                                tr.Translation(0, 0, v * direction);
                                break;

                        }

                        en.TransformBy(tr);
                        // Regen after each transform rebuilds the entity graphics so the moved
                        // mesh is drawn where its data now is.
                        singleViewportLayout1.Entities.Regen();
                        singleViewportLayout1.Invalidate();
                    }

                }
            }
            else
            {
                if (checkBox1.Checked)
                {

                    // Every point row in ds is moved, not the appended rows. The method returns
                    // after the point redraw, so apendingDS is left as it was.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Double xx = Convert.ToDouble(row[2]);
                        Double yy = Convert.ToDouble(row[3]);
                        Double zz = Convert.ToDouble(row[4]);
                        Point3D p = new Point3D(xx, yy, zz);

                        Transformation tr = new Transformation();

                        Double v = Convert.ToDouble(numericUpDown4.Value);
                        switch (TranslationAxis)
                        {
                            case 1:
                                tr.Translation(v * direction, 0, 0);
                                break;
                            case 2:
                                tr.Translation(0, v * direction, 0);
                                break;
                            case 3:
                                tr.Translation(0, 0, v * direction);
                                break;

                        }
                        p.TransformBy(tr);
                        row[2] = p.X;
                        row[3] = p.Y;
                        row[4] = p.Z;
                    }
                    RedrawPoints(0);
                    return;
                }

                // Before anything is appended there is nothing to move.
                if (apendingDS.Tables.Count == 0 || apendingDS.Tables[0].Rows.Count == 0)
                    return;
                // Columns 2 to 4 are overwritten in place, so repeated clicks add up. Ten clicks
                // of step 5 move the rows by 50.
                foreach (DataRow row in apendingDS.Tables[0].Rows)
                {
                    Double xx = Convert.ToDouble(row[2]);
                    Double yy = Convert.ToDouble(row[3]);
                    Double zz = Convert.ToDouble(row[4]);
                    Point3D p = new Point3D(xx, yy, zz);

                    Transformation tr = new Transformation();

                    Double v = Convert.ToDouble(numericUpDown4.Value);
                    switch (TranslationAxis)
                    {
                        case 1:
                            tr.Translation(v * direction, 0, 0);
                            break;
                        case 2:
                            tr.Translation(0, v * direction, 0);
                            break;
                        case 3:
                            tr.Translation(0, 0, v * direction);
                            break;

                    }
                    p.TransformBy(tr);
                    row[2] = p.X;
                    row[3] = p.Y;
                    row[4] = p.Z;
                }
                // WorkingWithCylinder is set by the two import handlers and chooses between
                // cylinder and point redraws.
                if (WorkingWithCylinder)
                {
                    RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                    RedrawAppendingCylinders();
                    return;
                }
                RedrawPoints(0);
                RedrawAppendingPoints();
            }
        }

        /// <summary>
        /// Turns things about an axis by numericUpDown3 times direction. Meshes turn about the axis
        /// through the origin. Rows turn about the position of the first appended row: the code
        /// subtracts that pivot, rotates, and adds it back. Example: pivot (10,0,0), point
        /// (11,0,0), a quarter turn about Z gives relative (0,1,0) and final (10,1,0).
        /// </summary>
        private void RotateAppendCylinders(int RotationAxis, int direction)
        {
            double aux_val = Convert.ToDouble(this.numericUpDown3.Value);
            if (ObjectCheckbox.Checked)
            {
                foreach (Entity en in singleViewportLayout1.Entities)
                {
                    if (en.GetType() == typeof(Mesh))
                    {
                        Transformation tr = new Transformation();
                        switch (RotationAxis)
                        {
                            case 1:
                                tr.Rotation(aux_val * direction, Vector3D.AxisX);
                                break;
                            case 2:
                                tr.Rotation(aux_val * direction, Vector3D.AxisY);
                                break;
                            case 3:
                                tr.Rotation(aux_val * direction, Vector3D.AxisZ);
                                break;
                        }

                        en.TransformBy(tr);
                        singleViewportLayout1.Entities.Regen();
                        singleViewportLayout1.Invalidate();
                    }

                }
            }
            else
            {
                // Before anything is appended there is no first appended row to turn about.
                if (apendingDS.Tables.Count == 0 || apendingDS.Tables[0].Rows.Count == 0)
                    return;
                // With checkBox1 set, it is the rows of ds2 that turn, still about the first
                // appended row, and only the cylinders are redrawn before returning.
                if (checkBox1.Checked)
                {
                    double d1 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][2]);
                    double d2 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][3]);
                    double d3 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][4]);

                    foreach (DataRow row in ds2.Tables[0].Rows)
                    {
                        Double xx = Convert.ToDouble(row[2]);
                        Double yy = Convert.ToDouble(row[3]);
                        Double zz = Convert.ToDouble(row[4]);

                        xx -= d1;
                        yy -= d2;
                        zz -= d3;

                        Point3D p = new Point3D(xx, yy, zz);

                        Transformation tr = new Transformation();

                        switch (RotationAxis)
                        {
                            case 1:
                                tr.Rotation(aux_val * direction, Vector3D.AxisX);
                                break;
                            case 2:
                                tr.Rotation(aux_val * direction, Vector3D.AxisY);
                                break;
                            case 3:
                                tr.Rotation(aux_val * direction, Vector3D.AxisZ);
                                break;

                        }
                        p.TransformBy(tr);
                        row[2] = p.X + d1;
                        row[3] = p.Y + d2;
                        row[4] = p.Z + d3;
                    }
                    RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                    return;
                }

                // The pivot is read once before the loop, because the loop rewrites row 0 too.
                // Since the pivot sits at the origin of the turn, row 0 keeps its place.
                double x1 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][2]);
                double y1 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][3]);
                double z1 = Convert.ToDouble(apendingDS.Tables[0].Rows[0][4]);

                foreach (DataRow row in apendingDS.Tables[0].Rows)
                {
                    double xx = Convert.ToDouble(row[2]);
                    double yy = Convert.ToDouble(row[3]);
                    double zz = Convert.ToDouble(row[4]);

                    xx -= x1;
                    yy -= y1;
                    zz -= z1;

                    Point3D p = new Point3D(xx, yy, zz);

                    Transformation tr = new Transformation();

                    switch (RotationAxis)
                    {
                        case 1:
                            tr.Rotation(aux_val * direction, Vector3D.AxisX);
                            break;
                        case 2:
                            tr.Rotation(aux_val * direction, Vector3D.AxisY);
                            break;
                        case 3:
                            tr.Rotation(aux_val * direction, Vector3D.AxisZ);
                            break;

                    }
                    p.TransformBy(tr);
                    row[2] = p.X + x1;
                    row[3] = p.Y + y1;
                    row[4] = p.Z + z1;
                }
                // Same redraw choice as in TranslateAppendCylinders.
                if (WorkingWithCylinder)
                {
                    RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                    RedrawAppendingCylinders();
                    return;
                }
                RedrawPoints(0);
                RedrawAppendingPoints();
            }
        }

        /// <summary>
        /// The six translate buttons map as follows: 19 and 18 are plus and minus X, 16 and 15 are
        /// Y, 11 and 10 are Z.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(1, 1);
        }

        private void button18_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(1, -1);
        }

        private void button16_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(2, 1);
        }

        private void button15_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(2, -1);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(3, 1);
        }

        private void button10_Click(object sender, EventArgs e)
        {
            TranslateAppendCylinders(3, -1);
        }

        /// <summary>
        /// The six rotate buttons map as follows: 17 and 12 are plus and minus X, 14 and 13 are Y,
        /// 8 and 7 are Z.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(1, 1);
        }

        private void button12_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(1, -1);
        }

        private void button14_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(2, 1);
        }

        private void button13_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(2, -1);
        }

        private void button8_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(3, 1);
        }

        private void button7_Click(object sender, EventArgs e)
        {
            RotateAppendCylinders(3, -1);
        }

        /// <summary>
        /// Merges the staged rows into ds2 when working with cylinders, otherwise into ds.
        /// apendingDS is not cleared here. The imports gave the staged rows ids above ds2's
        /// highest, so they don't reuse ids already in ds2.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (WorkingWithCylinder)
            {
                AddRows(dataGridView2, ds2.Tables[0], () => ds2.Tables[0].Merge(apendingDS.Tables[0]));
                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            }
            else
            {
                // DataTable.Merge matches columns by name, so the cylinder-shaped staged rows fit
                // into the point table only where names agree.
                ds.Tables[0].Merge(apendingDS.Tables[0]);
                RedrawPoints(0);
            }
        }

        /// <summary>
        /// Mirrors the grid selection into the viewport. Once the grid has been clicked, the
        /// viewport selection is cleared first. Then each selected row selects every Joint or Bar
        /// whose SegmentData id equals the row's column 0, checking every entity for each row.
        /// </summary>
        private void dataGridView2_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectingFromGrid2) singleViewportLayout1.Entities.ClearSelection();
            singleViewportLayout1.Invalidate();

            foreach (DataGridViewRow row in dataGridView2.SelectedRows)
            {
                foreach (Entity en in singleViewportLayout1.Entities)
                {
                    // The exact type comparisons skip subclasses of Joint or Bar, and skip
                    // entities without SegmentData.
                    if ((en.GetType() == typeof(Joint) || en.GetType() == typeof(Bar)) && en.EntityData != null && en.EntityData.GetType() == typeof(SegmentData))
                    {
                        SegmentData dt = (SegmentData)en.EntityData;
                        uint ddid = dt.id;
                        if (ddid == Convert.ToInt32(row.Cells[0].Value))
                            en.Selected = true;
                    }
                }
            }
        }

        private void dataGridView2_Click(object sender, EventArgs e)
        {
            // The flag is only ever set here, so after the first click every later selection
            // change clears the viewport selection.
            SelectingFromGrid2 = true;
        }

        /// <summary>
        /// AcceptChanges commits the pending deletion so the row leaves the table before the
        /// cylinders are redrawn from it.
        /// </summary>
        private void dataGridView2_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            ds2.Tables[0].AcceptChanges();
            dataGridView2.Refresh();
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            // Walks backwards so removing a row does not shift the indexes of rows not yet
            // checked.
            for (int index = dataGridView2.RowCount - 1; index >= 0; index--)
            {
                if (dataGridView2.Rows[index].Selected)
                {
                    // The row is removed from the bound table: Mono's grid ignores Rows.Remove on
                    // a bound grid.
                    ds2.Tables[0].Rows.Remove(((DataRowView)dataGridView2.Rows[index].DataBoundItem).Row);
                }
            }
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }

        private void emptyfileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empties the cylinder table but triggers no redraw, so drawn cylinders stay until the
        /// next redraw.
        /// </summary>
        private void emptyfileToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ds2.Tables[0].Clear();
        }

        /// <summary>
        /// The IsRunning check keeps repeated clicks from restarting the looping sound and timer2
        /// while the stopwatch runs.
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {

            if (Stopky.IsRunning == false)
            {
                Stopky.Start();
                simpleSound.PlayLooping();
                timer2.Enabled = true;
                timer2.Start();
            }
        }

        /// <summary>
        /// Fills the id filter with the column 0 ids of the selected rows and redraws. The loop
        /// stops before the grid's last row, and Convert.ToUInt16 throws for an id outside 0 to
        /// 65535.
        /// </summary>
        private void onlySelectedRecordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectedIDsList.IDlist.Clear();
            for (int i = 0; i < dataGridView2.RowCount - 1; i++)
            {
                if (dataGridView2.Rows[i].Selected == true)
                {
                    uint da = Convert.ToUInt16(dataGridView2.Rows[i].Cells[0].Value);
                    SelectedIDsList.IDlist.Add(da);
                }
            }
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }

        /// <summary>
        /// Clears the id filter before redrawing.
        /// </summary>
        private void allPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectedIDsList.IDlist.Clear();
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }

        /// <summary>
        /// Works like the tab-separated import but reads a DataSet from XML. Columns from 1 on are
        /// copied at the same index, and column 0 is replaced by a new id above the highest in ds2.
        /// </summary>
        private void importCylindersXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {

            openFileDialog1.FilterIndex = 1;
            WorkingWithPoints = false;
            WorkingWithCylinder = true;
            WorkingWithObjects = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {

                DataSet ds = new DataSet();


                //tady natahnu data
                apendingDS.Clear();
                if (ds2.Tables.Count == 0)
                    CreateCylinderTable();
                apendingDS = ds2.Clone();


                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignoring DTDs and setting no resolver keeps the reader from processing document
                // type definitions or fetching external entities while the file is read.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(openFileDialog1.FileName, settings))
                {
                    ds.ReadXml(reader);
                }
                int maxRow = 0;
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    int rownu = Convert.ToInt32(ds2.Tables[0].Rows[i][0]);
                    if (rownu >= maxRow)
                        maxRow = rownu;
                }
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    apendingDS.Tables[0].Rows.Add();
                    apendingDS.Tables[0].Rows[i][0] = maxRow + 1 + i;
                    // Column 0 of the file is skipped, since it is replaced by the new id set just
                    // above.
                    for (int j = 1; j < ds.Tables[0].Columns.Count; j++)
                    {
                        apendingDS.Tables[0].Rows[i][j] = ds.Tables[0].Rows[i][j];
                    }
                }
                tabControl1.SelectedIndex = 1;

                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                RedrawAppendingCylinders();

                singleViewportLayout1.ZoomFit();
                singleViewportLayout1.Refresh();
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                singleViewportLayout1.ActionMode = actionType.SelectZoomWindow;
                CylinderData = true;
            }
            openFileDialog1.FilterIndex = 1;
            tabControl1.SelectedIndex = 3;
        }

        /// <summary>
        /// Draws ten height bands of 20 units stepping downward: (-20, 0), (-40, -20) and so on to
        /// (-200, -180), then refreshes once at the end.
        /// </summary>
        private void cutStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= 180; i += 20)
            {
                RedrawCylindersInHeightInverval(-i - 20, -i);
            }
            singleViewportLayout1.Refresh();
        }
    }
}

/*
 * Handles the main form's menu and button events that inspect and reshape the measured points in
 * dataGridView1 and the cylinders in dataGridView2, and draws the results in the Eyeshot viewport
 * singleViewportLayout1. The points grid is read by column position: column 1 holds a layer
 * number, columns 2 to 4 hold X, Y and Z, and column 8 holds a text tag such as "Reference" or
 * "Stem". The rotation buttons gather the selected rows and pass them to RotatePoints or
 * RotateCylinders, which write new coordinates back into the cells. The buttons then call
 * RedrawPoints or RedrawCylinders so the viewport follows the grid. WorkingWithPoints,
 * WorkingWithCylinder, LayerToShow and the SelectingFromGrid flags are form state shared with the
 * rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using log4net;
using ObraTix.Polhemus.Fastrak;
using IOPath = System.IO.Path;
using log4net.Config;
using System.Drawing;
using devDept.Eyeshot.Translators;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Builds plane geometry from the rows tagged "Reference", then runs a separate
        /// closest-approach search between two fixed lines and draws markers for both.
        /// </summary>
        private void planeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            List<Point3D> lst1 = new List<Point3D>();

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // The null check comes before ToString, so rows with an empty tag cell are
                // skipped, and only the exact text "Reference" selects a row.
                if (row.Cells[8].Value != null)
                {
                    if (row.Cells[8].Value.ToString() == "Reference")
                    {
                        double x = Convert.ToDouble(row.Cells[2].Value);
                        double y = Convert.ToDouble(row.Cells[3].Value);
                        double z = Convert.ToDouble(row.Cells[4].Value);
                        lst1.Add(new Point3D(x, y, z));
                    }
                }
            }

            // Each window of three consecutive reference points p1, p2, p3 gives one pass, so
            // three points give one pass and fewer than three give none.
            for (int j = 0; j < lst1.Count - 2; j++)
            {
                double p1x = lst1[j].X;
                double p1y = lst1[j].Y;
                double p1z = lst1[j].Z;

                double p2x = lst1[j + 1].X;
                double p2y = lst1[j + 1].Y;
                double p2z = lst1[j + 1].Z;

                double p3x = lst1[j + 2].X;
                double p3y = lst1[j + 2].Y;
                double p3z = lst1[j + 2].Z;

                // p12 and p23 are the midpoints of p1p2 and p2p3; together with the direction
                // vectors below they fix the two perpendicular bisector planes.
                double p12x = (p1x + p2x) / 2;
                double p12y = (p1y + p2y) / 2;
                double p12z = (p1z + p2z) / 2;

                double p23x = (p2x + p3x) / 2;
                double p23y = (p2y + p3y) / 2;
                double p23z = (p2z + p3z) / 2;

                double dr = p2x - p1x;
                double ds = p2y - p1y;
                double dt = p2z - p1z;

                // The bisector of p1p2 is dr*x + ds*y + dt*z = did, where did is the dot product
                // of the direction and the midpoint. Example: p1=(0,0,0) and p2=(2,2,2) give
                // midpoint (1,1,1), direction (2,2,2) and did = 6.
                double did = (dr * p12x + ds * p12y + dt * p12z);

                double du = p3x - p2x;
                double dv = p3y - p2y;
                double dw = p3z - p2z;

                double duv = du * p23x + dv * p23y + dw * p23z;

                Plane PP1 = new Plane();
                // The plane is built from its three axis intercepts did/dr, did/ds and did/dt. In
                // the example each intercept is 3, giving x + y + z = 3, which passes through the
                // midpoint (1,1,1).
                PP1.CreateFromPoints(new Point3D(did / dr, 0, 0), new Point3D(0, did / ds, 0), new Point3D(0, 0, did / dt));

                Plane PP2 = new Plane();
                PP2.CreateFromPoints(new Point3D(duv / du, 0, 0), new Point3D(0, duv / dv, 0), new Point3D(0, 0, duv / dw));
                // Triangles on the same intercepts are added to the viewport so both planes can be
                // seen.
                Triangle TR1 = new Triangle(new Point3D(did / dr, 0, 0), new Point3D(0, did / ds, 0), new Point3D(0, 0, did / dt));
                singleViewportLayout1.Entities.Add(TR1, 2);

                Triangle TR2 = new Triangle(new Point3D(duv / du, 0, 0), new Point3D(0, duv / dv, 0), new Point3D(0, 0, duv / dw));
                singleViewportLayout1.Entities.Add(TR2, 2);

                Segment3D px1 = new Segment3D();
                // Every point on the intersection line of the two bisector planes is equidistant
                // from p1, p2 and p3. The line therefore passes through the centre of the circle
                // through the three points, perpendicular to their plane; px0 reports the kind of
                // intersection found.
                planeIntersectionType px0 = Plane.Intersection(PP1, PP2, ref px1);

                Vector3D LDIR = Vector3D.Subtract(px1.P1, px1.P0);
                LDIR.Normalize();

                // The line is drawn in yellow, 200 units to each side of P0 along the normalized
                // direction.
                singleViewportLayout1.Entities.Add(new Line(px1.P0 + 200 * LDIR, px1.P0 - 200 * LDIR), 1, Color.Yellow);

                singleViewportLayout1.Invalidate();

                // One message box appears per window, so the loop waits at each triple until the
                // box is closed.
                MessageBox.Show(px0.ToString());
            }


            // From here on the work uses fixed values only and does not read the grid.
            Point3D B0 = new Point3D(31.7141, -7, 131.176);

            Joint p = new Joint(B0, 5);
            singleViewportLayout1.Entities.Add(p, 2);

            Vector3D B1 = new Vector3D(-0.0358528, 0.958345, 0.283354);
            Point3D C0 = new Point3D(0, -8.21017, 133.045);
            Vector3D C1 = new Vector3D(0.974832, -0.169008, -0.145394);

            // Starting at double.MaxValue makes the first sampled pair the current best.
            double dist = double.MaxValue;

            int CrossPointAcounter = 0;
            int CrossPointBcounter = 0;

            // Brute-force closest approach: the lines B0 + i*B1 and C0 + l*C1 are sampled at
            // integer parameters from -500 to 500. That is 1001 x 1001 = 1,002,001 distance
            // checks, and the parameter pair with the smallest distance is kept.
            for (int i = -500; i <= 500; i++)
            {

                Point3D CrossPointA = B0 + i * B1;

                for (int l = -500; l <= 500; l++)
                {
                    Point3D CrossPointB = C0 + l * C1;

                    double Ldist = Math.Sqrt(Math.Pow((CrossPointA.X - CrossPointB.X), 2) + Math.Pow((CrossPointA.Y - CrossPointB.Y), 2) + Math.Pow((CrossPointA.Z - CrossPointB.Z), 2));

                    // Strict less-than keeps the first pair found when distances tie. The result
                    // is only as fine as one parameter step.
                    if (Ldist < dist)
                    {
                        dist = Ldist;
                        CrossPointAcounter = i;
                        CrossPointBcounter = l;
                    }
                }
            }

            // The best parameter on each line is turned back into a point; CrossPointA1 is shown
            // in a message box and marked with a joint of size 2.
            Point3D CrossPointA1 = B0 + CrossPointAcounter * B1;
            MessageBox.Show("Cross1:" + Convert.ToString(CrossPointA1.X) + ", " +Convert.ToString(CrossPointA1.Y) + ", " +Convert.ToString(CrossPointA1.Z));

            Joint p2 = new Joint(CrossPointA1, 2);
            singleViewportLayout1.Entities.Add(p2, 2);


            Point3D CrossPointB1 = C0 + CrossPointBcounter * C1;

            Point3D P12 = new Point3D();
            P12.X = 57.01847959;
            P12.Y = -24.27391828;
            P12.Z = -5.291461342;

            // P12 is a fixed point, marked the same way as the crossing points.
            Joint p3 = new Joint(P12, 2);
            singleViewportLayout1.Entities.Add(p3, 2);


            // CrossPointB1 is added with layer argument 1, while the other markers here use 2.
            Joint p4 = new Joint(CrossPointB1, 2);
            singleViewportLayout1.Entities.Add(p4, 1);


            singleViewportLayout1.Invalidate();
        }

        private void selectVisByPickToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches the viewport to picking visible entities one at a time; the next handler
            // does the same with a selection box.
            singleViewportLayout1.ActionMode = actionType.SelectVisibleByPick;
        }

        private void selectByRectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            singleViewportLayout1.ActionMode = actionType.SelectVisibleByBox;
        }

        private void dataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void showOnlyThisLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void showAllLayersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resets the shared layer filter to 0 and redraws, passing RedrawPoints the same value
            // now stored in LayerToShow.
            LayerToShow = 0;
            RedrawPoints(LayerToShow);
        }

        private void onlyThisLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the row of the second entry in SelectedCells, so at least two cells must be
            // selected. Column 1 of that row supplies the layer number to show.
            int indexRow = dataGridView1.SelectedCells[1].RowIndex;
            int Linija = Convert.ToInt32(dataGridView1.Rows[indexRow].Cells[1].Value);

            LayerToShow = Linija;

            RedrawPoints(LayerToShow);
        }

        private void dataGridView1_Click(object sender, EventArgs e)
        {
            // Records that the latest click was in the grid; a click in the viewport clears this
            // flag and SelectingFromGrid2.
            SelectingFromGrid = true;
        }

        private void singleViewportLayout1_Click_1(object sender, EventArgs e)
        {
            SelectingFromGrid = false;
            SelectingFromGrid2 = false;
        }

        private void referenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tags every selected row as "Reference", the tag the plane builder above reads from
            // column 8. The loop stops before the last row, which in a grid that allows adding
            // rows is the empty new-row entry.
            for(int z=0;z<dataGridView1.RowCount-1;z++)
            {
                if(dataGridView1.Rows[z].Selected==true)
                {
                    dataGridView1.Rows[z].Cells[8].Value = "Reference";
                }
            }
        }

        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            // Clears the column 8 tag of the selected rows, so the plane builder no longer uses
            // them.
            for (int z = 0; z < dataGridView1.RowCount - 1; z++)
            {
                if (dataGridView1.Rows[z].Selected == true)
                {
                    dataGridView1.Rows[z].Cells[8].Value = "";
                }
            }
        }

        private void showGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the viewport grid. AutoSize is set each time the grid is shown, and the
            // viewport is invalidated in both cases so the change is drawn.
            if (singleViewportLayout1.Grid.Visible == false)
            {
                singleViewportLayout1.Grid.Visible = true;
                singleViewportLayout1.Grid.AutoSize = true;
            }
            else
            {
                singleViewportLayout1.Grid.Visible = false;
            }

            singleViewportLayout1.Invalidate();
        }

        /// <summary>
        /// Resamples the polyline through the selected rows at whole-number X values and adds each
        /// sample to the data table as a "Stem" row on layer 9. It also marks where the path
        /// between samples crosses whole-number Y values.
        /// </summary>
        private void interpolateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Dordetia.Point3D> lst1 = new List<Dordetia.Point3D>();

            // Rows are collected in grid order, so the polyline follows row order rather than the
            // order of selection.
            for (int z = 0; z < dataGridView1.RowCount - 1; z++)
            {

                if (dataGridView1.Rows[z].Selected)
                {
                    Dordetia.Point3D A = new Dordetia.Point3D();
                    A.X = Convert.ToDouble(dataGridView1.Rows[z].Cells[2].Value);
                    A.Y = Convert.ToDouble(dataGridView1.Rows[z].Cells[3].Value);
                    A.Z = Convert.ToDouble(dataGridView1.Rows[z].Cells[4].Value);
                    lst1.Add(A);
                }
            }

            Point3D interpolPoint = new Point3D();
            Point3D prevInterpolPoint = new Point3D();
            Point3D prevSelected = new Point3D(0, 0, 0);

            // Each pair of consecutive selected points forms one segment; fewer than two selected
            // rows give no segments.
            for (int l = 0; l < lst1.Count - 1; l++)
            {
                double Apt = ((Math.Floor(lst1[l].X)));
                double Bpt = ((Math.Floor(lst1[l + 1].X)));

                // intAPt counts the whole-number X values crossed by the segment. Example: X from
                // 2.3 to 5.7 gives floors 2 and 5, so three samples at X = 3, 4 and 5.
                int intAPt = Convert.ToInt32(Math.Abs(Apt - Bpt));
                double locDiff = (lst1[l + 1].X) - (lst1[l].X);
                if (intAPt >= 1)
                {
                    int coeffIntr = Convert.ToInt32(Math.Floor(lst1[l].X));
                    for (int f = 1; f <= intAPt; f++)
                    {
                        // Rising segments step upward from floor+1, and falling segments step
                        // downward from the floor itself. Example: X from 5.7 to 2.3 gives floor 5
                        // and samples at X = 5, 4 and 3, all inside the segment.
                        if (locDiff >= 0)
                        {
                            interpolPoint.X = coeffIntr + f; // В целых числах (по X)
                        }
                        else
                        {
                            interpolPoint.X = coeffIntr + 1  - f; //В целых числах (по X)
                        }

                        // intrplt is the fraction of the way along the segment, and Y and Z are
                        // interpolated by it. For X = 3 on the 2.3 to 5.7 segment it is 0.7 / 3.4,
                        // about 0.206.
                        double intrplt = Math.Abs((interpolPoint.X - lst1[l].X) / (lst1[l + 1].X - lst1[l].X)) ;

                        interpolPoint.Y = lst1[l].Y + (lst1[l + 1].Y - lst1[l].Y) * intrplt;
                        interpolPoint.Z = lst1[l].Z + (lst1[l + 1].Z - lst1[l].Z) * intrplt;

                        // prevInterpolPoint starts at the origin and is compared with it to tell
                        // whether an earlier sample exists. It is declared outside the segment
                        // loop, so the Y fill also bridges samples that lie on adjacent segments.
                        if (prevInterpolPoint != new Point3D(0, 0, 0))
                        {

                            // Uses the same stepping as for X, now over Y between the previous and
                            // the current sample. Each whole-number Y crossing gets X and Z by
                            // linear interpolation and is drawn as a small joint, but it is not
                            // added to the table.
                            int intBPt = Convert.ToInt32(Math.Abs(Math.Floor(prevInterpolPoint.Y) - Math.Floor(interpolPoint.Y)));
                            double locDiffY = (interpolPoint.Y) - (prevInterpolPoint.Y);
                            if (intBPt >= 1)
                            {
                                int coeffIntr2 = Convert.ToInt32(Math.Floor(prevInterpolPoint.Y));
                                for (int f1 = 1; f1 <= intBPt; f1++)
                                {
                                    if (locDiffY >= 0)
                                    {
                                        prevSelected.Y = coeffIntr2 + f1;
                                    }
                                    else
                                    {
                                        prevSelected.Y = coeffIntr2 + 1  - f1;
                                    }

                                    double intrplt2 = Math.Abs((prevSelected.Y - prevInterpolPoint.Y) / (prevInterpolPoint.Y - interpolPoint.Y)) ;

                                    prevSelected.X = prevInterpolPoint.X + (interpolPoint.X - prevInterpolPoint.X) * intrplt2;
                                    prevSelected.Z = prevInterpolPoint.Z + (interpolPoint.Z - prevInterpolPoint.Z) * intrplt2;

                                    Joint intMedp = new Joint(prevSelected, 0.5);
                                    singleViewportLayout1.Entities.Add(intMedp, 2);
                                }
                            }
                        }
                        
                        // Copied field by field only after the Y fill has used the old values, so
                        // the next sample is compared with this one.
                        prevInterpolPoint.X = interpolPoint.X;
                        prevInterpolPoint.Y = interpolPoint.Y;
                        prevInterpolPoint.Z = interpolPoint.Z;

                        Joint intp = new Joint(interpolPoint, 0.5);
                        singleViewportLayout1.Entities.Add(intp, 2);
                      
                        PointsLayer = 9;

                        

                        // Counter is taken from the grid's row count for each sample. The new row
                        // gets layer 9, the sample coordinates, zeros in columns 5 to 7 and the
                        // tag "Stem".
                        Counter = dataGridView1.RowCount ;

                        DataRow dr = ds.Tables[0].NewRow();

                        dr[0]= Counter;
                        dr[1]= PointsLayer;
                        dr[2]= interpolPoint.X;
                        dr[3]= interpolPoint.Y;
                        dr[4]= interpolPoint.Z;
                        dr[5]= 0;
                        dr[6]= 0;
                        dr[7]= 0;
                        dr[8]= "Stem";

                        Counter++;
                        // Samples are added to ds.Tables[0] rather than written into grid cells
                        // directly.
                        ds.Tables[0].Rows.Add(dr);
                    }
                }
            }
        }

        private void singleViewportLayout1_MouseClick(object sender, MouseEventArgs e)
        {
        }
        private void saveScreenShotToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // FilterIndex 2 is set only for this dialog and is reset to 1 afterwards, whether or
            // not a file was chosen. The viewport is written as a PNG file.
            this.saveFileDialog1.FilterIndex = 2;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.singleViewportLayout1.WriteToFileRaster(1, this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
            }

            this.saveFileDialog1.FilterIndex = 1;
        }

        /************************************************************************************/
        private void RotateCylinders(List<DataGridViewRow> RowList, double RotationRate, int RotationAxis)
        {
            // Rotates each row's X, Y and Z (columns 2 to 4) by RotationRate radians about the
            // world X axis (RotationAxis 1) or Y axis (2), both through the origin, and writes the
            // result into the same cells. Unlike RotatePoints, the rows are not shifted to a
            // centre first.
            foreach (DataGridViewRow row in RowList)
                {
               
                    double x0 = Convert.ToDouble(row.Cells[2].Value);
                    double y0 = Convert.ToDouble(row.Cells[3].Value);
                    double z0 = Convert.ToDouble(row.Cells[4].Value);

                    Point3D PtTest = new Point3D(x0, y0, z0);

                    Transformation T1 = new Transformation();

                    switch (RotationAxis)
                    {
                        case 1: T1.Rotation(RotationRate, Vector3D.AxisX);
                            break;
                        case 2: T1.Rotation(RotationRate, Vector3D.AxisY);
                            break;
                    }

                    PtTest.TransformBy(T1);

                    row.Cells[2].Value = PtTest.X;
                    row.Cells[3].Value = PtTest.Y;
                    row.Cells[4].Value = PtTest.Z;
            }         
        }

        /// <summary>
        /// Rotates the rows about an axis parallel to X or Y through the centroid of the rows on
        /// the highest layer. It works in three passes over the cells: shift by the centroid,
        /// rotate about the origin, then shift back, rewriting the cells after each pass.
        /// </summary>
        private void RotatePoints(List<DataGridViewRow> RowList, double RotationRate, int RotationAxis)
        {
            double c3d00 = 0;
            double c3d11 = 0;
            double c3d22 = 0;

            int LocCounter0 = 0;
            int LegacyLocCounter = 0;

            // Finds the highest layer number in column 1. The search starts at 0, so negative
            // layer numbers never win.
            foreach (DataGridViewRow row0 in RowList)
            {
                int LegacyLoc = Convert.ToInt32(row0.Cells[1].Value);
                if (LegacyLoc >= LegacyLocCounter)
                {
                    LegacyLocCounter = LegacyLoc;
                }
            }
            foreach (DataGridViewRow row02 in RowList)
            {
                // Layers are matched as text, comparing the cell's string with the highest number.
                // The X, Y and Z sums over those rows give the centroid; for example, layer-3 rows
                // at (0,0,0) and (2,0,0) give (1,0,0).
                if (row02.Cells[1].Value.ToString() == Convert.ToString(LegacyLocCounter))
                {
                    c3d00 = c3d00 + Convert.ToDouble(row02.Cells[2].Value);
                    c3d11 = c3d11 + Convert.ToDouble(row02.Cells[3].Value);
                    c3d22 = c3d22 + Convert.ToDouble(row02.Cells[4].Value);
                    LocCounter0++;
                }

            }

            // With an empty RowList the count is 0 and the centroid becomes NaN, but there is then
            // no row to write it to.
            c3d00 = c3d00 / LocCounter0;
            c3d11 = c3d11 / LocCounter0;
            c3d22 = c3d22 / LocCounter0;

            // Every row is moved, not only those on the highest layer, so the centroid sits at the
            // origin during the rotation.
            foreach (DataGridViewRow row0 in RowList)
            {

                    double p1xnew = Convert.ToDouble(row0.Cells[2].Value);
                    double p1ynew = Convert.ToDouble(row0.Cells[3].Value);
                    double p1znew = Convert.ToDouble(row0.Cells[4].Value);

                    double x3d00 = p1xnew - c3d00;
                    double y3d01 = p1ynew - c3d11;
                    double z3d02 = p1znew - c3d22;

                row0.Cells[2].Value = x3d00;
                row0.Cells[3].Value = y3d01;
                row0.Cells[4].Value = z3d02;

            }

            double p1x, p1y, p1z;


            double a = RotationRate;
            {
                double x3d = 0;
                double y3d = 0;
                double z3d = 0;
                double xnew = 0, ynew = 0, znew = 0;

                // The matrices below are the usual right-handed rotations by a about X (axis 1)
                // and about Y (axis 2). At a = 0.1, the point (0, 1, 0) turned about X becomes
                // about (0, 0.995, 0.0998).
                double cosA = Math.Cos(a);
                double sinA = Math.Sin(a);
                // A RotationAxis other than 1 or 2 matches no case, so the rows are only shifted
                // to the centroid and back.
                switch (RotationAxis)
                {
                    case 1:

                        foreach (DataGridViewRow row0 in RowList)
                        {
                            x3d = Convert.ToDouble(row0.Cells[2].Value);
                            y3d = Convert.ToDouble(row0.Cells[3].Value);
                            z3d = Convert.ToDouble(row0.Cells[4].Value);

                            xnew = x3d * (1) + y3d * 0 + z3d * (0) + 0;
                            ynew = x3d * 0 + y3d * (cosA) + z3d * (-sinA) + 0;
                            znew = x3d * 0 + y3d * (sinA) + z3d * (cosA) + 0;

                            row0.Cells[2].Value = xnew;
                            row0.Cells[3].Value = ynew;
                            row0.Cells[4].Value = znew;
                        }
                            break;

                    case 2:

                        foreach (DataGridViewRow row0 in RowList)
                        {
                            x3d = Convert.ToDouble(row0.Cells[2].Value);
                            y3d = Convert.ToDouble(row0.Cells[3].Value);
                            z3d = Convert.ToDouble(row0.Cells[4].Value);

                            xnew = x3d * (cosA) + y3d * 0 + z3d * (sinA) + 0;
                            ynew = x3d * 0 + y3d * 1 + z3d * 0 + 0;
                            znew = x3d * (-sinA) + y3d * 0 + z3d * (cosA) + 0;

                            row0.Cells[2].Value = xnew;
                            row0.Cells[3].Value = ynew;
                            row0.Cells[4].Value = znew;
                        }
                        break;
                }

                // Adding the centroid back keeps the centroid fixed while the other points turn
                // around it.
                foreach (DataGridViewRow row in RowList)
                {
                    p1x = Convert.ToDouble(row.Cells[2].Value);
                    p1y = Convert.ToDouble(row.Cells[3].Value);
                    p1z = Convert.ToDouble(row.Cells[4].Value);

                    p1x = p1x + c3d00;
                    p1y = p1y + c3d11;
                    p1z = p1z + c3d22;

                    row.Cells[2].Value = p1x;
                    row.Cells[3].Value = p1y;
                    row.Cells[4].Value = p1z;
                }
            }
        }
        /************************************************************************************/
     
        private void button3_Click(object sender, EventArgs e)
        {
            // Rotates the selected rows by +0.1 radian, about 5.73 degrees, about X. Points and
            // cylinders are handled independently, so both grids rotate when both flags are set.
            if (WorkingWithPoints == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                // The last grid row is skipped here, as in the tagging handlers.
                for (int z = 0; z < dataGridView1.RowCount - 1; z++)
                {
                    if (dataGridView1.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView1.Rows[z]);
                    }
                }

                RotatePoints(RowList, 0.1, 1);

                dataGridView1.Refresh();

                // Once the cells have changed, RedrawPoints(0) redraws the viewport from the grid.
                RedrawPoints(0);
            }

            if (WorkingWithCylinder == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView2.RowCount - 1; z++)
                {
                    if (dataGridView2.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView2.Rows[z]);
                    }
                }

                RotateCylinders(RowList, 0.1, 1);

                dataGridView2.Refresh();

                // The cylinders are redrawn from dataGridView2 together with the shared selection
                // list SelectedIDsList.IDlist.
                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            }
        }

        /// <summary>
        /// Works like button3 with -0.1 radian about X, which reverses one button3 step on the same
        /// selection.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (WorkingWithPoints == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView1.RowCount - 1; z++)
                {
                    if (dataGridView1.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView1.Rows[z]);
                    }
                }

                RotatePoints(RowList, -0.1, 1);

                dataGridView1.Refresh();

                RedrawPoints(0);
            }
            if (WorkingWithCylinder == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView2.RowCount - 1; z++)
                {
                    if (dataGridView2.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView2.Rows[z]);
                    }
                }

                RotateCylinders(RowList, -0.1, 1);

                dataGridView2.Refresh();

                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            }
        }

        /// <summary>
        /// Works like button3 with +0.1 radian about Y instead of X.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (WorkingWithPoints == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView1.RowCount - 1; z++)
                {
                    if (dataGridView1.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView1.Rows[z]);
                    }
                }

                RotatePoints(RowList, 0.1, 2);

                dataGridView1.Refresh();

                RedrawPoints(0);
            }
            if (WorkingWithCylinder == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView2.RowCount - 1; z++)
                {
                    if (dataGridView2.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView2.Rows[z]);
                    }
                }

                RotateCylinders(RowList, 0.1, 2);

                dataGridView2.Refresh();

                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            }
        }
        /// <summary>
        /// Rotates by -0.1 radian about Y, which reverses one button6 step on the same selection.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (WorkingWithPoints == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView1.RowCount - 1; z++)
                {
                    if (dataGridView1.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView1.Rows[z]);
                    }
                }

                RotatePoints(RowList, -0.1, 2);

                dataGridView1.Refresh();

                RedrawPoints(0);
            }
            if (WorkingWithCylinder == true)
            {
                List<DataGridViewRow> RowList = new List<DataGridViewRow>();
                for (int z = 0; z < dataGridView2.RowCount - 1; z++)
                {
                    if (dataGridView2.Rows[z].Selected)
                    {
                        RowList.Add(dataGridView2.Rows[z]);
                    }
                }

                RotateCylinders(RowList, -0.1, 2);

                dataGridView2.Refresh();

                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
            }
        }
        /************************************************************************************/

        private void translateTo00ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Takes the first row of ds2's table as the new origin, so the table must hold at
            // least one row. Its values are read before the loop, so changing that row first does
            // not alter the shift, and the row ends at (0,0,0).
            double c3d00 = Convert.ToDouble(ds2.Tables[0].Rows[0][2]);
            double c3d11 = Convert.ToDouble(ds2.Tables[0].Rows[0][3]);
            double c3d22 = Convert.ToDouble(ds2.Tables[0].Rows[0][4]);

            foreach (DataRow row0 in ds2.Tables[0].Rows)
            {
                double p1xnew = Convert.ToDouble(row0[2]);
                row0[2] = p1xnew - c3d00;
                double p1ynew = Convert.ToDouble(row0[3]);
                row0[3] = p1ynew - c3d11;
                double p1znew = Convert.ToDouble(row0[4]);
                row0[4] = p1znew - c3d22;
            }

            // Refreshes dataGridView2 and redraws the cylinders from the shifted table.
            dataGridView2.Refresh();
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }
    }
}

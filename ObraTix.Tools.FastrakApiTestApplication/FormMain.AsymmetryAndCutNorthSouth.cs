using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Triangulation;
using devDept.Geometry;


namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Asymmetry of one cut about its centre, the mean of its points: the farthest and the
        /// nearest point and the ratio of their distances. Their rows are selected in the point
        /// grid and the figures go to the log.
        /// </summary>
        private void FindAssymetry(List<Point3D> cutpoints)
        {
            double sumX = 0, sumY = 0, sumZ = 0;
            foreach (Point3D p in cutpoints)
            {
                sumX = sumX + p.X;
                sumY = sumY + p.Y;
                sumZ = sumZ + p.Z;
            }
            Point3D centre = new Point3D(sumX / cutpoints.Count, sumY / cutpoints.Count, sumZ / cutpoints.Count);

            Point3D farthest = cutpoints[0];
            Point3D nearest = cutpoints[0];
            double maxDistance = double.MinValue;
            double minDistance = double.MaxValue;
            foreach (Point3D p in cutpoints)
            {
                double d = Point3D.Distance(centre, p);
                if (d > maxDistance)
                {
                    maxDistance = d;
                    farthest = p;
                }
                if (d < minDistance)
                {
                    minDistance = d;
                    nearest = p;
                }
            }

            // The caller clears the selection once, so the rows of every cut stay selected.
            foreach (DataGridViewRow myrow in dataGridView1.Rows)
            {
                if (myrow.IsNewRow)
                    continue;
                Point3D p = new Point3D(Convert.ToDouble(myrow.Cells[2].Value), Convert.ToDouble(myrow.Cells[3].Value), Convert.ToDouble(myrow.Cells[4].Value));
                if (p == farthest || p == nearest)
                {
                    myrow.Selected = true;
                }
            }

            LogFormat("Cut at Z {0:0.00}: centre {1:0.00}, {2:0.00}; farthest {3:0.00}; nearest {4:0.00}; ratio {5:0.00}",
                centre.Z, centre.X, centre.Y, maxDistance, minDistance, maxDistance / minDistance);
        }

        /// <summary>
        /// Vertical cut of the mesh (object mode) or of surface through the centre of the stem
        /// points, on one side: 1 north (+Y), 2 east (+X), 3 south (-Y), 4 west (-X). The points
        /// become layer 300 + direction, captioned with the side.
        /// </summary>
        private void CutNorthSouth(int direction)
        {
            // Same source and sampling as processOne: the last mesh found in object mode, else
            // surface.
            Mesh m = surface;
            double step = 0.5;
            if (WorkingWithObjects)
            {
                m = new Mesh();
                step = 20;
                foreach (Entity en in singleViewportLayout1.Entities)
                {
                    if (en.GetType() == typeof(Mesh))
                        m = (Mesh)en.Clone();
                }
            }

            // Stem points are the rows captioned "Stem", or layers 1 to 7 without a Caption column.
            bool captioned = ds.Tables[0].Columns.Contains("Caption");
            double cx = 0, cy = 0;
            int n = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int layer = Convert.ToInt32(row[1]);
                if (captioned ? row["Caption"].ToString() == "Stem" : layer >= 1 && layer <= 7)
                {
                    cx = cx + Convert.ToDouble(row[2]);
                    cy = cy + Convert.ToDouble(row[3]);
                    n++;
                }
            }
            cx = cx / n;
            cy = cy / n;

            if (ds.Tables[0].Columns.Count < 9)
                ds.Tables[0].Columns.Add("Caption", typeof(String));

            string[] sides = { "", "North", "East", "South", "West" };

            // North and south lie in the plane X = cx, east and west in the plane Y = cy.
            Plane pl = new Plane();
            if (direction == 1 || direction == 3)
                pl.CreateFromPoints(new Point3D(cx, 0, 0), new Point3D(cx, 50, 0), new Point3D(cx, 0, 50));
            else
                pl.CreateFromPoints(new Point3D(0, cy, 0), new Point3D(50, cy, 0), new Point3D(0, cy, 50));

            int row2 = dataGridView1.Rows.Count;
            foreach (var curve in m.Section(pl.Equation))
            {
                foreach (Point3D p in curve.GetPointsByLength(step))
                {
                    // Only the points on the chosen side of the centre are kept.
                    if ((direction == 1 && p.Y <= cy) || (direction == 2 && p.X <= cx) || (direction == 3 && p.Y >= cy) || (direction == 4 && p.X >= cx))
                        continue;

                    DataRow dr = ds.Tables[0].NewRow();
                    dr[0] = row2;
                    dr[1] = 300 + direction;
                    dr[2] = p.X;
                    dr[3] = p.Y;
                    dr[4] = p.Z;
                    dr[5] = 0;
                    dr[6] = 0;
                    dr[7] = 0;
                    dr[8] = sides[direction];

                    row2++;

                    ds.Tables[0].Rows.Add(dr);
                }
            }

            RedrawPoints(LayerToShow);
            // The redraw clears the view: the model is put back so that the next direction cuts it.
            if (WorkingWithObjects)
                singleViewportLayout1.Entities.Add(m);
            singleViewportLayout1.Refresh();
        }

        private void createMeshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Point3D> points = new List<Point3D>();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow)
                    continue;
                points.Add(new Point3D(Convert.ToDouble(row.Cells[2].Value), Convert.ToDouble(row.Cells[3].Value), Convert.ToDouble(row.Cells[4].Value)));
            }

            // The triangulation runs to its end here, so that its mesh is in surface when this
            // returns (the tree macro and Mesh surface read it there); viewport1_WorkCompleted adds
            // it to the scene.
            Delaunay computation = new Delaunay(points);
            singleViewportLayout1.DoWork(computation);
            surface = computation.Result;
            viewport1_WorkCompleted(singleViewportLayout1, new WorkCompletedEventArgs(computation));
        }
    }
}

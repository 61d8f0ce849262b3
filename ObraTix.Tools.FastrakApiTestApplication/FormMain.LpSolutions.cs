/*
 * Rebuilds a triangulated surface from an optimisation solution and the measured points held in
 * the grid, and reports the surface's area and volume. Both import paths load grid rows into
 * FullMeasuredPoint objects, filter the solution lines, and parse each kept line into three point
 * IDs. For each line they look up those points' coordinates, append three new vertices and one
 * triangle to the shared surface, and show it in the viewport. A combined action writes an LP
 * file, runs an external command-line solver on it, waits for it to finish, and then imports the
 * result file that the solver wrote.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Dordetia;
using Point3D = devDept.Geometry.Point3D;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System.Diagnostics;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Form that displays the current status of the system and tracker movement.
    /// </summary>
    public partial class FormMain : Form
	{
        /// <summary>
        /// Parses a solution file into triangles. The lines pass through filters in a fixed order:
        /// drop the header, drop lines containing "w" or "#", drop lines whose value rounds to 0,
        /// then cut the value off lines whose value rounds to 1. Each remaining line then gives one
        /// triangle.
        /// </summary>
        public void ImportSolution(string fileName)
        {
            string[] solText = File.ReadAllLines(fileName);
            List<string> lines = new List<string>(solText);
            // The first line of the file is discarded unconditionally, so an empty file throws
            // here.
            lines.RemoveAt(0);
            int count = 0;
            List<Point3D> verts = new List<Point3D>();
            List<SmoothTriangle> tris = new List<SmoothTriangle>();
            List<FullMeasuredPoint> mpoints = new List<FullMeasuredPoint>();
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                // Rows with no value in the X column are skipped, which excludes blank rows such
                // as the grid's new-row placeholder.
                if (row.Cells[2].Value != null)
                {
                    int ID = Convert.ToInt32(row.Cells[0].Value);
                    int NID = Convert.ToInt32(row.Cells[1].Value);
                    Double X = Convert.ToDouble(row.Cells[2].Value);
                    Double Y = Convert.ToDouble(row.Cells[3].Value);
                    Double Z = Convert.ToDouble(row.Cells[4].Value);
                    FullMeasuredPoint mp = new FullMeasuredPoint(ID, NID, X, Y, Z);
                    mpoints.Add(mp);
                }
            }
            //REMOVE W from list
            for (int i = 0; i < lines.Count; i++)
            {
                // The check is case-sensitive, so any line containing a lowercase "w" anywhere is
                // dropped, whatever else it holds.
                if (lines[i].IndexOf("w") >= 0)
                {
                    lines.Remove(lines[i]);
                    i--;
                }
            }
            //REMOVE # from list
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].IndexOf("#") >= 0)
                {
                    lines.Remove(lines[i]);
                    i--;
                }
            }
            //REMOVE 0 from list
            for (int i = 0; i < lines.Count; i++)
            {
                Double value;
                // The second space-separated token is the variable's value. If it fails to parse,
                // value stays 0, so the line is removed below.
                double.TryParse(lines[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                // Convert.ToInt32 rounds to the nearest even number, so 0.4 and 0.5 both give 0
                // and are dropped, while 0.6 gives 1.
                int pom = Convert.ToInt32(value);
                if (pom == 0)
                {
                    lines.Remove(lines[i]);
                    i--;
                }
            }
            //ENHANCED TO CORRECT SOLUTIONS
            for (int i = 0; i < lines.Count; i++)
            {
                Double value;
                double.TryParse(lines[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                int pom = Convert.ToInt32(value);
                if (pom == 1)
                {
                    // Keeps only the variable name before the first space, e.g. "a3_7_12 1"
                    // becomes "a3_7_12".
                    lines[i] = lines[i].Remove(lines[i].IndexOf(" "));
                }
            }

            //CREATE LIST OF POINTS AND TRIANGLES
            for (int i = 0; i < lines.Count; i++)
            {
                // The name has one leading character followed by three underscore-separated IDs.
                // For "a3_7_12", this reads ID 3, the rest becomes "7_12", NID is 7 and NID2 is
                // 12.
                int ID = Convert.ToInt32(lines[i].Substring(1,lines[i].IndexOf("_")-1));
                lines[i] = lines[i].Replace(lines[i].Substring(0, lines[i].IndexOf("_") + 1), string.Empty);
                int NID = Convert.ToInt32(lines[i].Substring(0, lines[i].IndexOf("_")));
                lines[i] = lines[i].Replace(lines[i].Substring(0, lines[i].IndexOf("_") + 1), string.Empty);
                int NID2 = Convert.ToInt32(lines[i].Substring(0, lines[i].Length));
                Point3D p1 = new Point3D();
                Point3D p2 = new Point3D();
                Point3D p3 = new Point3D();
                // This is a linear scan of all points for every triangle. If two points share an
                // ID, the last match wins. An ID with no match leaves its vertex at its
                // default-constructed coordinates.
                foreach (FullMeasuredPoint mp in mpoints)
                {
                    if (mp.ID == ID)
                    {
                        p1.X = mp.X;
                        p1.Y = mp.Y;
                        p1.Z = mp.Z;
                    }
                    if (mp.ID == NID)
                    {
                        p2.X = mp.X;
                        p2.Y = mp.Y;
                        p2.Z = mp.Z;
                    }
                    if (mp.ID == NID2)
                    {
                        p3.X = mp.X;
                        p3.Y = mp.Y;
                        p3.Z = mp.Z;
                    }
                }
                // Vertices are not shared between triangles: each triangle gets three new ones, so
                // the indices run 0,1,2 then 3,4,5, and so on.
                verts.Add(p1);
                verts.Add(p2);
                verts.Add(p3);
                tris.Add(new SmoothTriangle(count, count + 1, count + 2));
                count = count + 3;
            }
            // The arrays replace the surface's previous contents instead of extending them.
            surface.Vertices = verts.ToArray();
            surface.Triangles = tris.ToArray();
            singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);
            singleViewportLayout1.Refresh();
        }
        private void createLPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int pom = 0;
            int diameter = 99999;
            // Finds the smallest positive value in column 1. Starting from 99999 means any smaller
            // positive value replaces it, and rows with zero or negative values are ignored.
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                pom = Convert.ToInt32(row.Cells[1].Value);
                if (pom < diameter && pom > 0)
                {
                    diameter = pom;
                }
            }
            // Writes the LP model to the file that the solve action later passes to the solver.
            CreateLP(7, 8, "c://temp//mywork//digit//okinawa//itaji//out//output2.lp");
        }

        private void importSoutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Point3D> verts = new List<Point3D>();
            List<SmoothTriangle> tris = new List<SmoothTriangle>();
            // Normal averaging is turned off so that adjacent triangles keep their own normals.
            surface.Color = Color.Black;
            surface.NormalAveragingMode = meshNormalAveragingType.None;
            List<FullMeasuredPoint> mpoints = new List<FullMeasuredPoint>();
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                if (row.Cells[2].Value != null)
                {
                    int ID = Convert.ToInt32(row.Cells[0].Value);
                    int NID = Convert.ToInt32(row.Cells[1].Value);
                    Double X = Convert.ToDouble(row.Cells[2].Value);
                    Double Y = Convert.ToDouble(row.Cells[3].Value);
                    Double Z = Convert.ToDouble(row.Cells[4].Value);
                    FullMeasuredPoint mp = new FullMeasuredPoint(ID, NID, X, Y, Z);
                    mpoints.Add(mp);
                }
            }
            // This path reads a fixed text solution file. It does not drop a header line or
            // zero-valued lines; it only strips " 1" markers and spaces.
            string[] solText = File.ReadAllLines("c:/temp/mywork/digit/okinawa/itaji/out/Solution1.txt");
            List<string> lines = new List<string>(solText);
            //ENHANCED TO CORRECT SOLUTIONS
            for (int i = 0; i < lines.Count; i++)
            {
                // The test uses > 0 rather than >= 0, so a " 1" at the very start of a line is not
                // removed. Everything from the first " 1" onward is cut, then every remaining
                // space is removed.
                if (lines[i].IndexOf(" 1") > 0)
                {
                    lines[i] = lines[i].Remove(lines[i].IndexOf(" 1"));
                }
                lines[i] = lines[i].Replace(" ",string.Empty);
            }
            //CREATE LIST OF POINTS AND TRIANGLES
            int count = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                // Uses the same name layout as ImportSolution: one leading character, then three
                // IDs separated by underscores.
                int ID = Convert.ToInt32(lines[i].Substring(1, lines[i].IndexOf("_") - 1));
                lines[i] = lines[i].Replace(lines[i].Substring(0, lines[i].IndexOf("_") + 1), string.Empty);
                int NID = Convert.ToInt32(lines[i].Substring(0, lines[i].IndexOf("_")));
                lines[i] = lines[i].Replace(lines[i].Substring(0, lines[i].IndexOf("_") + 1), string.Empty);
                int NID2 = Convert.ToInt32(lines[i].Substring(0, lines[i].Length));
                Point3D p1 = new Point3D();
                Point3D p2 = new Point3D();
                Point3D p3 = new Point3D();
                foreach (FullMeasuredPoint mp in mpoints)
                {
                    if (mp.ID == ID)
                    {
                        p1.X = mp.X;
                        p1.Y = mp.Y;
                        p1.Z = mp.Z;
                    }
                    if (mp.ID == NID)
                    {
                        p2.X = mp.X;
                        p2.Y = mp.Y;
                        p2.Z = mp.Z;
                    }
                    if (mp.ID == NID2)
                    {
                        p3.X = mp.X;
                        p3.Y = mp.Y;
                        p3.Z = mp.Z;
                    }
                }
                verts.Add(p1);
                verts.Add(p2);
                verts.Add(p3);
                tris.Add(new SmoothTriangle(count, count + 1, count + 2));
                count = count + 3;
                // The surface is reassigned and redrawn after every triangle, so the mesh appears
                // in the viewport as it is built.
                surface.Vertices = verts.ToArray();
                surface.Triangles = tris.ToArray();
                singleViewportLayout1.Entities.Add(surface,0, Color.Cornsilk);
                singleViewportLayout1.Refresh();
            }
            surface.Vertices = verts.ToArray();
            surface.Triangles = tris.ToArray();
            singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);
            singleViewportLayout1.Refresh();
            singleViewportLayout1.Refresh();
        }

        private void meshSurfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double area = 0;
            Point3D v1;
            Point3D v2;
            Point3D v3;
            // Sums the area of every triangle by looking up its three vertices through the index
            // triangle.
            foreach (IndexTriangle t in surface.Triangles)
            {
                v1 = surface.Vertices[t.V1];
                v2 = surface.Vertices[t.V2];
                v3 = surface.Vertices[t.V3];
                area = area + Triangle.Area(v1, v2, v3);
            }

            // Volume is computed from the same vertex and triangle arrays, so it reflects the most
            // recent import.
            VolumeProperties volumeProperties = new VolumeProperties(surface.Vertices, surface.Triangles);

            double volume = volumeProperties.Volume;

            // The absolute value is shown, so the reported volume does not depend on the sign that
            // the computation returns.
            MessageBox.Show("surface: " + area.ToString("0.00") + ", volume:" + Math.Abs(volume).ToString("0.00"));
        }

        private void importSolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the result file whose path matches the ResultFile argument in the solve
            // action.
            ImportSolution("c:/temp/mywork/digit/okinawa/itaji/out/riesko.sol");
        }

        private void createSolveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The order matters: the LP file must be written before the solver starts, because the
            // solver reads it.
            createLPToolStripMenuItem_Click(new object(), new EventArgs());

            // The solver runs with 8 threads, reads output2.lp, and writes its solution to
            // riesko.sol.
            Process process = Process.Start("c://gurobi550//win64//bin//gurobi_cl.exe", "Threads=8 ResultFile=c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol c://temp//mywork//digit//okinawa//itaji//out//output2.lp");
            // Blocks the UI thread until the solver exits, so the result file is complete before
            // it is imported.
            process.WaitForExit();
            process.Dispose();
            // Imports the freshly written solution and draws the resulting surface.
            importSolToolStripMenuItem_Click(new object(), new EventArgs());
        }
    }
}

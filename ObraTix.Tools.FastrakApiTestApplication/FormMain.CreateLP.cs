using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Dordetia;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Writes the model of the band of triangles between the rings of two layers to lpPath, in
        /// the LP format the solver command line reads. Each candidate triangle joins one edge of a
        /// ring to a point of the other ring and is a binary variable named by its three point IDs,
        /// for example t12_13_20. The solver chooses the candidates of least total area that make
        /// one closed band, which the importers read back from its result file.
        /// </summary>
        private void CreateLP(int layer, int nextLayer, string lpPath)
        {
            List<FullMeasuredPoint> lower = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> upper = new List<FullMeasuredPoint>();
            List<Point3D> lower3D = new List<Point3D>();
            List<Point3D> upper3D = new List<Point3D>();
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                if (row.Cells[2].Value != null)
                {
                    int ID = Convert.ToInt32(row.Cells[0].Value);
                    int NID = Convert.ToInt32(row.Cells[1].Value);
                    Double X = Convert.ToDouble(row.Cells[2].Value);
                    Double Y = Convert.ToDouble(row.Cells[3].Value);
                    Double Z = Convert.ToDouble(row.Cells[4].Value);
                    if (NID == layer)
                    {
                        lower.Add(new FullMeasuredPoint(ID, NID, X, Y, Z));
                        lower3D.Add(new Point3D(X, Y, Z));
                    }
                    if (NID == nextLayer)
                    {
                        upper.Add(new FullMeasuredPoint(ID, NID, X, Y, Z));
                        upper3D.Add(new Point3D(X, Y, Z));
                    }
                }
            }
            // The rings are put in the order the importers walk them, so stepping forward on each
            // goes the same way round the stem.
            if (!IsClockwise(lower3D))
            {
                lower.Reverse();
                lower3D.Reverse();
            }
            if (!IsClockwise(upper3D))
            {
                upper.Reverse();
                upper3D.Reverse();
            }
            int n = lower.Count;
            int m = upper.Count;

            // Candidate down(i, j) is the lower edge i, i + 1 with the upper point j, and up(j, i) the
            // upper edge j, j + 1 with the lower point i; indices wrap round the rings. The upper
            // edges are named backwards so that all triangles of the band face the same side. The
            // names hold only "t", digits and "_", since the importers drop lines with "w" or "#".
            fullTriangles.Clear();
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    fullTriangles.Add(new FullTriangle("t" + lower[i].ID + "_" + lower[(i + 1) % n].ID + "_" + upper[j].ID,
                        lower3D[i], lower3D[(i + 1) % n], upper3D[j]));
                }
            }
            for (int j = 0; j < m; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    fullTriangles.Add(new FullTriangle("t" + upper[(j + 1) % m].ID + "_" + upper[j].ID + "_" + lower[i].ID,
                        upper3D[(j + 1) % m], upper3D[j], lower3D[i]));
                }
            }
            Func<int, int, string> down = (i, j) => fullTriangles[(i + n) % n * m + (j + m) % m].ID;
            Func<int, int, string> up = (j, i) => fullTriangles[n * m + (j + m) % m * n + (i + n) % n].ID;

            // Crossing pairs are searched in parallel parts. Each part writes to its own builder,
            // and the builders are joined once all parts are done.
            ConstraintsOverlapping.Clear();
            int parts = Math.Min(Environment.ProcessorCount, fullTriangles.Count);
            StringBuilder[] found = new StringBuilder[parts];
            Thread[] threads = new Thread[parts];
            for (int part = 0; part < parts; part++)
            {
                int start = part * fullTriangles.Count / parts;
                int stop = (part + 1) * fullTriangles.Count / parts - 1;
                int thisPart = part;
                found[thisPart] = new StringBuilder();
                threads[thisPart] = new Thread(() => searchThread(fullTriangles, start, stop, thisPart, found[thisPart]));
                threads[thisPart].Start();
            }
            for (int part = 0; part < parts; part++)
            {
                threads[part].Join();
                ConstraintsOverlapping.Append(found[part]);
            }
            // Entries run on without a separator ("ta overlaps tbtc overlaps td"); a name ends where
            // the next "t" starts. Each pair is found from both sides and written once.
            List<string> crossing = new List<string>();
            HashSet<string> pairs = new HashSet<string>();
            foreach (Match pair in Regex.Matches(ConstraintsOverlapping.ToString(), @"(t\d+_\d+_\d+) overlaps (t\d+_\d+_\d+)"))
            {
                string a = pair.Groups[1].Value;
                string b = pair.Groups[2].Value;
                string sum = string.CompareOrdinal(a, b) < 0 ? a + " + " + b : b + " + " + a;
                if (pairs.Add(sum))
                    crossing.Add(sum);
            }

            StringBuilder lp = new StringBuilder();
            lp.AppendLine("\\ Band between layers " + layer + " and " + nextLayer);
            lp.AppendLine("Minimize");
            lp.AppendLine(" area:");
            foreach (FullTriangle t in fullTriangles)
            {
                double area = devDept.Eyeshot.Entities.Triangle.Area(t.v1, t.v2, t.v3);
                lp.AppendLine(" + " + area.ToString("R", CultureInfo.InvariantCulture) + " " + t.ID);
            }
            lp.AppendLine("Subject To");
            // Each ring edge lies in exactly one chosen triangle.
            for (int i = 0; i < n; i++)
            {
                lp.AppendLine(" lower" + i + ":");
                for (int j = 0; j < m; j++)
                    lp.AppendLine(" + " + down(i, j));
                lp.AppendLine(" = 1");
            }
            for (int j = 0; j < m; j++)
            {
                lp.AppendLine(" upper" + j + ":");
                for (int i = 0; i < n; i++)
                    lp.AppendLine(" + " + up(j, i));
                lp.AppendLine(" = 1");
            }
            // The chosen triangles join edge to edge: a segment from lower point i to upper point j
            // closes as many chosen triangles behind it (reached by a step on either ring) as it
            // opens ahead of it, so the band runs on round both rings.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    lp.AppendLine(" join" + i + "_" + j + ": " + down(i - 1, j) + " + " + up(j - 1, i) + " - " + down(i, j) + " - " + up(j, i) + " = 0");
                }
            }
            // The importers begin their walk at the first lower point and the first upper point
            // joined to it, and end it with two triangles whose apex is the last lower point and
            // then the one on the closing lower edge. So the closing lower edge shares no apex with
            // the lower edge before it (close) nor takes the point after that edge's apex (turn):
            // two steps on the upper ring lead into it, which also keeps the band in one piece.
            // And the first lower point is no apex of the closing upper edge (start), so the first
            // upper point joined to it is the one where its triangles begin.
            for (int j = 0; j < m; j++)
            {
                lp.AppendLine(" close" + j + ": " + down(n - 2, j) + " + " + down(n - 1, j) + " <= 1");
                lp.AppendLine(" turn" + j + ": " + down(n - 2, j - 1) + " + " + down(n - 1, j) + " <= 1");
            }
            lp.AppendLine(" start: " + up(m - 1, 0) + " = 0");
            // Triangles that cross each other are never chosen together.
            for (int k = 0; k < crossing.Count; k++)
            {
                lp.AppendLine(" cross" + k + ": " + crossing[k] + " <= 1");
            }
            lp.AppendLine("Binary");
            foreach (FullTriangle t in fullTriangles)
            {
                lp.AppendLine(" " + t.ID);
            }
            lp.AppendLine("End");
            File.WriteAllText(lpPath, lp.ToString());
        }
    }
}

/*
 * Builds a triangle mesh between stacked rings of measured points and shows it in the viewport.
 * The click handler reads a solver output file that lists triangles by three point IDs, then
 * filters and trims its lines. For each pair of neighbouring layers in dataGridView1 it orders
 * both rings, aligns them, and walks them together. Whenever the solution contains the triangle
 * the walk proposes, it adds that triangle. Vertices are appended at every step, so the field
 * Counter has to track the vertex count. The result is assigned to the surface field and added to
 * singleViewportLayout1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using ObraTix.Polhemus.Fastrak;
using log4net;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using Dordetia;
using Mesh = devDept.Eyeshot.Entities.Mesh;
using IndexTriangle = devDept.Geometry.IndexTriangle;
using Point3D = devDept.Geometry.Point3D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain: Form
    {
        /// <summary>
        /// Reads the solution file, works out the layer range and stitches each layer to the next.
        /// The input path is fixed in the code. A malformed line or a ring that cannot be aligned
        /// ends in an exception from the parsing or indexing below.
        /// </summary>
        void importSolutionSmoothToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string[] file = File.ReadAllLines("c:/temp/mywork/digit/okinawa/itaji/out/riesko.sol");
            List<string> soluceList = new List<string>(file);
            // The first line of the file is dropped before any filtering.
            soluceList.RemoveAt(0);
            surface.NormalAveragingMode = meshNormalAveragingType.None;
            List<Point3D> vertices = new List<Point3D>();
            List<SmoothTriangle> triangles = new List<SmoothTriangle>();
            // lastLayer holds the lower ring of the current band and nextLayer the upper ring.
            // orderedNextLayer is nextLayer rotated so that its index 0 is the point joined to
            // lastLayer[0].
            List<FullMeasuredPoint> lastLayer = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> actualLayer = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> nextLayer = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> orderedNextLayer = new List<FullMeasuredPoint>();
            // Point copies of the two rings, used only to ask IsClockwise for their direction.
            List<Point3D> nextLayer3D = new List<Point3D>();
            List<Point3D> firstlayer3D = new List<Point3D>();
            // The range starts inverted, so if no Stem row exists layerMin stays 999, the band
            // loop never runs and an empty mesh is shown.
            int layerMin = 999;
            int layerMax = 1;

            if (dataGridView1.Columns["Caption"] != null)
            {
                foreach (DataGridViewRow Row in dataGridView1.Rows)
                {
                    // Only rows captioned Stem set the range. Convert.ToInt32 turns an empty layer
                    // cell into 0, which would pull layerMin down to 0.
                    if (Row.Cells["Caption"].Value != null && Row.Cells["Caption"].Value.ToString() == "Stem")
                    {
                        if (Convert.ToInt32(Row.Cells["layer"].Value) < layerMin)
                        {
                            layerMin = Convert.ToInt32(Row.Cells["layer"].Value);
                        }
                        if (Convert.ToInt32(Row.Cells["layer"].Value) > layerMax)
                        {
                            layerMax = Convert.ToInt32(Row.Cells["layer"].Value);
                        }
                    }
                }
            }
            else
            {
                // Without a Caption column, layers 1 to 7 are stitched, giving six bands.
                layerMin = 1;
                layerMax = 7;
            }
            //vyřazení celých řádků obsahujících "w"
            for (int k = 0; k < soluceList.Count; k++)
            {
                if (soluceList[k].IndexOf("w") >= 0)
                {
                    // Remove deletes the first equal string, which is the one at k because any
                    // earlier copy would already have been removed. k-- keeps the following line
                    // from being skipped.
                    soluceList.Remove(soluceList[k]);
                    k--;
                }
            }
            //vyřazení celých řádků obsahujících "#" (konec souboru)
            for (int k = 0; k < soluceList.Count; k++)
            {
                if (soluceList[k].IndexOf("#") >= 0)
                {
                    soluceList.Remove(soluceList[k]);
                    k--;
                }
            }

            //1.fáze -– vyřazení "nulových" trojúhelníků
            for(int i = 0; i < soluceList.Count; i++)
            {
                double pomDouble;
                // Every remaining line needs at least two space-separated tokens. The value is
                // parsed with the solver's decimal point, whatever the culture.
                double.TryParse(soluceList[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pomDouble);
                // TryParse leaves 0 when it fails, so a line whose second token is not a number is
                // dropped too. The value is rounded to the nearest integer, so 0.3 counts as zero
                // and is removed, while 0.7 becomes 1.
                int cisloProTest = Convert.ToInt32(pomDouble);
                if(cisloProTest == 0)
                {
                    soluceList.Remove(soluceList[i]);
                    i--;
                }
            }

            // vyřazení prvních položek u každého bodu
            for (int i = 0; i < soluceList.Count; i++)
            {
                double pomDouble;
                double.TryParse(soluceList[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pomDouble);
                int pomInt = Convert.ToInt32(pomDouble);
                // Lines whose value rounds to 1 are cut to their first token, for example
                // t12_34_56 1 becomes t12_34_56. The triple parsing below reads the whole line, so
                // it needs every remaining line in this trimmed form.
                if (pomInt == 1)
                {
                    soluceList[i] = soluceList[i].Remove(soluceList[i].IndexOf(" "));
                }
            }

            // Counter is reset here and incremented after every vertex appended below. It
            // therefore always equals vertices.Count, and the third index of each new
            // triangle is the vertex just added. Vertices are appended per triangle, so the same
            // measured point appears several times in the mesh.
            Counter = 0;
            // pomFirst and pomLast hold the vertex indices of the current lower-ring and
            // upper-ring points of the walk. Every new triangle is (pomFirst, pomLast, Counter),
            // and the step then moves whichever of the two the new vertex advances.
            int pomFirst = -2;
            int pomLast = -1;

            // Each pass stitches layer layerCounter to layerCounter + 1, so a range of 2 to 5
            // gives the bands 2-3, 3-4 and 4-5.
            for (int layerCounter = layerMin; layerCounter < layerMax; layerCounter++)
            {
                // These lists are rebuilt from the grid on every pass, and each band appends its
                // own copies of its ring points to vertices.
                lastLayer.Clear();
                nextLayer.Clear();
                orderedNextLayer.Clear();
                firstlayer3D.Clear();
                nextLayer3D.Clear();

                foreach (DataGridViewRow Row in dataGridView1.Rows)
                {
                    // Rows with no x value are skipped. Columns 0 to 4 are read as ID, layer, x, y
                    // and z, and ring order is the grid's row order.
                    if (Row.Cells[2].Value != null)
                    {
                        int Cislo = Convert.ToInt32(Row.Cells[0].Value);
                        int VrstaABod = Convert.ToInt32(Row.Cells[1].Value);
                        double x = Convert.ToDouble(Row.Cells[2].Value);
                        double y = Convert.ToDouble(Row.Cells[3].Value);
                        double z = Convert.ToDouble(Row.Cells[4].Value);

                        FullMeasuredPoint newPoint = new FullMeasuredPoint(Cislo, VrstaABod, x, y, z);
                        actualLayer.Add(newPoint);
                        if (VrstaABod == layerCounter)
                        {
                            lastLayer.Add(new FullMeasuredPoint(Cislo, VrstaABod, x, y, z));
                            firstlayer3D.Add(new Point3D(x, y, z));
                        }
                        if (VrstaABod == layerCounter+1)
                        {
                            nextLayer.Add(new FullMeasuredPoint(Cislo, VrstaABod, x, y, z));
                            nextLayer3D.Add(new Point3D(x, y, z));
                        }
                    }
                }
                
                // Both rings are put into the direction IsClockwise reports as clockwise, so the
                // two walks below go around in the same sense.
                bool first = IsClockwise(firstlayer3D);
                if (!first)
                    lastLayer.Reverse();

                bool next = IsClockwise(nextLayer3D);
                if (!next)
                    nextLayer.Reverse();

                // posun looks for the first upper point that shares a solution triangle with
                // lastLayer[0], scanning the whole list for each candidate. If no upper point
                // qualifies, posun runs past the end of nextLayer and the indexer throws. An empty
                // ring throws at index 0.
                int posun = 0;
                bool IDok = false;
                while (!IDok)
                {
                    for (int p = 0; p < soluceList.Count; p++)
                    {
                        string dale1 = soluceList[p];
                        // Each line is parsed as one leading character followed by three integers
                        // joined by underscores. For t12_34_56 this gives from 12, one 34 and two
                        // 56.
                        int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                        
                        List<int> listik = new List<int>();
                        listik.Add(from);
                        listik.Add(one);
                        listik.Add(two);
                        // Membership in the three-element list ignores order, so a triangle
                        // matches whatever order its IDs are listed in. The single & evaluates
                        // both sides but gives the same result as &&.
                        if (listik.IndexOf(lastLayer[0].ID) >= 0 & listik.IndexOf(nextLayer[posun].ID) >= 0)
                        {
                            IDok = true;
                        }
                    }

                    if (!IDok)
                        posun++;
                }
                // The upper ring is rotated to start at posun. With IDs 20, 21, 22, 23 and posun
                // 2, the order becomes 22, 23, 20, 21.
                for (int i = posun; i < nextLayer.Count; i++)
                {
                    orderedNextLayer.Add(nextLayer[i]);
                }
                
                for (int i = 0; i < posun; i++)
                {
                    orderedNextLayer.Add(nextLayer[i]);
                }
                posun = 0;

                // The walk starts with the aligned pair lastLayer[0] and orderedNextLayer[0].
                vertices.Add(new Point3D(lastLayer[0].X, lastLayer[0].Y, lastLayer[0].Z));
                vertices.Add(new Point3D(orderedNextLayer[posun].X, orderedNextLayer[posun].Y, orderedNextLayer[posun].Z));
                // In every band these are the indices of the two vertices just appended (0 and 1 in
                // the first band).
                pomFirst = Counter;
                pomLast = Counter + 1;
                Counter += 2;

                int firstCounter = 0;
                int secondCounter = 0;
                int end;
                // posun was zeroed just above, so end is the size of the upper ring here.
                if (posun == 0)
                    end = orderedNextLayer.Count;
                else
                    end = posun;

                // Each step first tries to advance on the lower ring (triangle of lower current,
                // upper current and lower next), and only otherwise on the upper ring. The
                // solution must hold one of the two candidates; if neither is found, no counter
                // moves and the same step repeats. The loop stops as soon as either ring reaches
                // its last point.
                while (firstCounter < lastLayer.Count - 1 && secondCounter < end - 1)
                {
                    IDok = false;
                    for (int p = 0; p < soluceList.Count; p++)
                    {
                        string dale1 = soluceList[p];
                        int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                        

                        List<int> listik = new List<int>();
                        listik.Add(from);
                        listik.Add(one);
                        listik.Add(two);
                        if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(lastLayer[firstCounter+1].ID) >= 0)
                        {
                            IDok = true;
                        }
                    }

                    if (IDok)
                    {
                        // Lower advance. With L0 at index 0, U0 at 1 and Counter 2, this appends
                        // L1 at index 2, adds triangle (0, 1, 2) and moves pomFirst to 2.
                        vertices.Add(new Point3D(lastLayer[firstCounter + 1].X, lastLayer[firstCounter + 1].Y, lastLayer[firstCounter + 1].Z));
                        triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                        pomFirst = Counter;
                        firstCounter++;
                        Counter = Counter + 1;
                    }
                    else
                    {
                        int pom = 0;

                        for (int p = 0; p < soluceList.Count; p++)
                        {   
                            string dale1 = soluceList[p];
                            int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                            
                            List<int> listik = new List<int>();
                            listik.Add(from);
                            listik.Add(one);
                            listik.Add(two);
                            // The next upper index wraps to 0 after the last point of the rotated
                            // ring.
                            if (secondCounter + 1 >= orderedNextLayer.Count)
                                pom = 0;
                            else
                                pom = secondCounter + 1;
                            if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[pom].ID) >= 0)
                            {
                                IDok = true;
                            }
                        }

                        if (IDok)
                        {
                            // Upper advance. Continuing the example, U1 is appended at index 3,
                            // triangle (2, 1, 3) is added and pomLast becomes 3.
                            vertices.Add(new Point3D(orderedNextLayer[pom].X, orderedNextLayer[pom].Y, orderedNextLayer[pom].Z));
                            triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                            pomLast = Counter;

                            secondCounter = secondCounter + 1;
                            if (secondCounter >= orderedNextLayer.Count)
                                secondCounter = 0;
                            Counter = Counter + 1;

                        }
                    }
                }

                // The lower ring is finished, so the remaining upper points are fanned from the
                // last lower point. IDok arrives here as true, set by the step or alignment that
                // ended the loop above, and nothing in this branch clears it. Each tail step
                // therefore adds its triangle whatever the search finds.
                if (firstCounter == lastLayer.Count - 1)
                {
                    #region Dojd na konec menší kružnice

                    // Fans from the last lower point across the upper points up to index end - 1,
                    // appending each upper point once.
                    while (secondCounter < end - 1)
                    {
                        for (int p = 0; p < soluceList.Count; p++)
                        {
                            string dale1 = soluceList[p];
                            int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                            List<int> listik = new List<int>();
                            listik.Add(from);
                            listik.Add(one);
                            listik.Add(two);
                            if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter + 1].ID) >= 0)
                            {
                                IDok = true;
                            }
                        }

                        if (IDok)
                        {
                            vertices.Add(new Point3D(orderedNextLayer[secondCounter + 1].X, orderedNextLayer[secondCounter + 1].Y, orderedNextLayer[secondCounter + 1].Z));
                            triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                            pomLast = Counter;
                            secondCounter++;
                            Counter = Counter + 1;
                        }
                    }

                    for (int p = 0; p < soluceList.Count; p++)
                    {
                        string dale1 = soluceList[p];
                        int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                        List<int> listik = new List<int>();
                        listik.Add(from);
                        listik.Add(one);
                        listik.Add(two);
                        if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[0].ID) >= 0)
                        {
                            IDok = true;
                        }
                    }

                    if (IDok)
                    {
                        // Closes the upper ring by appending a second copy of orderedNextLayer[0]
                        // as the new pomLast.
                        vertices.Add(new Point3D(orderedNextLayer[0].X, orderedNextLayer[0].Y, orderedNextLayer[0].Z));
                        triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                        pomLast = Counter; Counter++;
                    }
                    // dojti v "kole s jednotlivými body" na konec
                    while (secondCounter < end - 1)
                    {
                        for (int p = 0; p < soluceList.Count; p++)
                        {
                            string dale1 = soluceList[p];
                            int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                            
                            List<int> listik = new List<int>();
                            listik.Add(from);
                            listik.Add(one);
                            listik.Add(two);
                            if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter+1].ID) >= 0)
                            {
                                IDok = true;
                            }
                        }

                        if (IDok)
                        {
                            vertices.Add(new Point3D(orderedNextLayer[secondCounter + 1].X, orderedNextLayer[secondCounter + 1].Y, orderedNextLayer[secondCounter + 1].Z));
                            triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                            pomLast = Counter;
                            secondCounter++;
                            Counter = Counter + 1;
                        }
                    }
                    #endregion

                    // The final triangle joins the last lower point, the upper copy just added and
                    // a new copy of lastLayer[0], which closes the band.
                    vertices.Add(new Point3D(lastLayer[0].X, lastLayer[0].Y, lastLayer[0].Z));
                    triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                    pomFirst = Counter;
                    Counter++;
                }

                else if (secondCounter == end - 1)
                {
                    #region Dojdi na konec velké kružnice

                    // The upper ring is finished, so the remaining lower points are fanned from
                    // the last upper point. The band is then closed with a copy of lastLayer[0]
                    // and after it a copy of orderedNextLayer[0]. As in the other branch, IDok is
                    // already true, so these steps do not depend on the searches.
                    while (firstCounter < lastLayer.Count - 1)
                    {
                        for (int p = 0; p < soluceList.Count; p++)
                        {
                            string dale1 = soluceList[p];
                            int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                            dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                            int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                            
                            List<int> listik = new List<int>();
                            listik.Add(from);
                            listik.Add(one);
                            listik.Add(two);
                            if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(lastLayer[firstCounter + 1].ID) >= 0)
                            {
                                IDok = true;
                            }
                        }

                        if (IDok)
                        {
                            vertices.Add(new Point3D(lastLayer[firstCounter + 1].X, lastLayer[firstCounter + 1].Y, lastLayer[firstCounter + 1].Z));
                            triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                            pomFirst = Counter;
                            firstCounter++;
                            Counter = Counter + 1;
                        }
                    }

                    for (int p = 0; p < soluceList.Count; p++)
                    {
                        string dale1 = soluceList[p];
                        int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                        List<int> listik = new List<int>();
                        listik.Add(from);
                        listik.Add(one);
                        listik.Add(two);
                        if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(lastLayer[0].ID) >= 0)
                        {
                            IDok = true;
                        }
                    }

                    if (IDok)
                    {
                        // Closing on the lower side adds the triangle (last lower, last upper,
                        // copy of lastLayer[0]). firstCounter returns to 0 so the next search uses
                        // lastLayer[0].
                        vertices.Add(new Point3D(lastLayer[0].X, lastLayer[0].Y, lastLayer[0].Z));
                        triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                        pomFirst = Counter;
                        firstCounter = 0;
                        Counter = Counter + 1;
                    }

                    for (int p = 0; p < soluceList.Count; p++)
                    {
                        string dale1 = soluceList[p];
                        int from = Convert.ToInt32(dale1.Substring(1, dale1.IndexOf("_") - 1));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int one = Convert.ToInt32(dale1.Substring(0, dale1.IndexOf("_")));
                        dale1 = dale1.Replace(dale1.Substring(0, dale1.IndexOf("_") + 1), string.Empty);
                        int two = Convert.ToInt32(dale1.Substring(0, dale1.Length));
                        
                        List<int> listik = new List<int>();
                        listik.Add(from);
                        listik.Add(one);
                        listik.Add(two);
                        // posun is 0 here, so this last triangle joins lastLayer[0], the last
                        // upper point and a copy of orderedNextLayer[0].
                        if (listik.IndexOf(lastLayer[firstCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[secondCounter].ID) >= 0 & listik.IndexOf(orderedNextLayer[posun].ID) >= 0)
                        {
                            IDok = true;
                        }
                    }

                    if (IDok)
                    {
                        vertices.Add(new Point3D(orderedNextLayer[posun].X, orderedNextLayer[posun].Y, orderedNextLayer[posun].Z));
                        triangles.Add(new SmoothTriangle(pomFirst, pomLast, Counter));
                        pomLast = Counter;
                        secondCounter = posun; Counter = Counter + 1;
                    }
                    #endregion
                }
            }

            // The collected arrays are assigned to surface. The surface is then added at layer 0
            // in Cornsilk, and the viewport is redrawn to show it.
            surface.Vertices = vertices.ToArray();
            surface.Triangles = triangles.ToArray();
            singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);
            singleViewportLayout1.Refresh();
        }
    }
}

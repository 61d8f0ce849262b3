/*
 * Builds a surface mesh from stacked rings of measured points by solving one optimisation per pair
 * of neighbouring layers and stitching the chosen triangles into bands. The many-layers menu
 * handler finds the layer range from the grid's "Stem" rows and writes an LP model for each pair.
 * It runs an external command-line solver on that model and appends each pair's solution to one
 * combined file, which ImportSolutionSmooth then reads. ImportSolutionSmooth keeps the solution
 * lines whose value rounds to 1, decodes three point IDs from each variable name and walks the two
 * rings of every pair, appending vertices and triangles for the shared surface field, while the
 * Counter field tracks vertex indices across pairs. A further handler turns the points in the
 * second grid half a turn about the X axis and redraws them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Dordetia;
using ObraTix.Polhemus.Fastrak;
using System.Drawing;
using System.IO;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

using System.Diagnostics;
using ObraTix;

namespace ObraTix.Tools.FastrakApiTestApplication {
    public partial class FormMain : Form {
        /// <summary>
        /// Reads a solution file and turns the selected triangle variables into one mesh over all
        /// layer pairs. Points come from dataGridView1 columns 0 to 4 as ID, layer, X, Y, Z. After
        /// filtering, each solution line must be a name of the form one character, then id_id_id.
        /// Vertices are never shared: every step appends a fresh copy of a point, so a ring point
        /// gets one vertex per use.
        /// </summary>
        public void ImportSolutionSmooth(String fileName) {
            String[] file = File.ReadAllLines(fileName);
            List<String> results = new List<string>(file);
            // The first line of the file is dropped by position; every later non-variable line has
            // to be caught by the content filters below.
            results.RemoveAt(0);
            surface.NormalAveragingMode = meshNormalAveragingType.Averaged;
            List<Point3D> vertices = new List<Point3D>();
            List<SmoothTriangle> faces = new List<SmoothTriangle>();
            List<FullMeasuredPoint> tot = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> list = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> y = new List<FullMeasuredPoint>();
            List<FullMeasuredPoint> lista = new List<FullMeasuredPoint>();
            List<Point3D> listpointultima = new List<Point3D>();
            List<Point3D> litapointgrt = new List<Point3D>();

            // With no "Stem" rows, layerMin stays 999 and layerMax stays 1, so the layer loop below
            // runs zero times and an empty surface is shown.
            int layerMin = 999, layerMax = 1;
            // The layer range comes only from rows captioned "Stem". If the grid has no Caption
            // column, the range falls back to layers 1 to 7, which gives six pairs.
            if (dataGridView1.Columns["Caption"] != null)
            {
                foreach (DataGridViewRow z in dataGridView1.Rows) {
                    if (z.Cells["Caption"].Value != null && z.Cells["Caption"].Value.ToString() == "Stem") {
                        if (Convert.ToInt32(z.Cells["layer"].Value) < layerMin) {
                            layerMin = Convert.ToInt32(z.Cells["layer"].Value);
                        }
                        if (Convert.ToInt32(z.Cells["layer"].Value) > layerMax) {

                            layerMax = Convert.ToInt32(z.Cells["layer"].Value);
                        }
                    }
                }
            }
            else
            {
                layerMin=1;
                layerMax=7;
            }
            // Drops every line containing a lowercase "w" anywhere, whether in the name or the
            // value; the next loop does the same for "#". Removing at i and stepping i back keeps
            // the following line from being skipped.
            for(int i=0;i<results.Count;i++){
                if(results[i].IndexOf("w")>=0){
                    results.Remove(results[i]);
                    i--;
                }
            }
        for(int i=0;i<results.Count;i++){
                if(results[i].IndexOf("#")>=0){
                    results.Remove(results[i]);
                    i--;
                }
            }

        // The second space-separated token is the variable's value. Convert.ToInt32 rounds half to
        // even, so 0.4 and 0.5 become 0 and are dropped, while 0.6 becomes 1. A value that fails
        // to parse leaves s at 0, so that line is dropped too.
        for(int i=0;i<(results.Count);i++){
            double s;
            double.TryParse(results[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s);
            int cheh=Convert.ToInt32(s);
                if(cheh==0){
            results.Remove(results[i]);
            i--;
                }
            }

            // Lines whose value rounds to 1 are cut back to the text before the first space, which
            // is the bare name the decoders below expect. Example: "v3_7_12 1" becomes "v3_7_12".
            for(int i=0;i<(results.Count);i++){
                double b;
            double.TryParse(results[i].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
                int cheh=Convert.ToInt32(b);
                if(cheh==1){
                    results[i] = results[i].Remove(results[i].IndexOf(" "));
                }
                }
                // Vertex indices restart at 0 for each import. Counter then keeps growing across
                // all layer pairs because every pair appends to the same vertices list.
                Counter = 0;
                int q = -2;
                int m = -1;
            // Each pass joins layer con to layer con+1, so layerMax is only ever the upper layer of
            // the last pair.
            for (int con = layerMin; con < layerMax; con++) {
                // Per-pair collections are cleared here, while vertices, faces, Counter, q and m
                // carry over from the previous pair.
                list.Clear();
                y.Clear();
                lista.Clear();
                listpointultima.Clear();
                litapointgrt.Clear();

                foreach (DataGridViewRow rows in dataGridView1.Rows) {
                    // Rows whose X cell is empty are skipped. list and lista keep grid order until
                    // the orientation check below.
                    if (rows.Cells[2].Value != null) {
                        int Numero = Convert.ToInt32(rows.Cells[0].Value);
                        int Layer = Convert.ToInt32(rows.Cells[1].Value);
                        double X = Convert.ToDouble(rows.Cells[2].Value);
                        double Y = Convert.ToDouble(rows.Cells[3].Value);
                        double Z = Convert.ToDouble(rows.Cells[4].Value);
                        FullMeasuredPoint temp = new FullMeasuredPoint(Numero, Layer, X, Y, Z);
                        tot.Add(temp);
                        if (Layer == con) {
                            list.Add(new FullMeasuredPoint(Numero, Layer, X, Y, Z));
                            listpointultima.Add(new Point3D(X, Y, Z));
                        } if (Layer == con + 1) {
                            lista.Add(new FullMeasuredPoint(Numero, Layer, X, Y, Z));
                            litapointgrt.Add(new Point3D(X, Y, Z));
                        }
                    }
                }
                // Each ring is reversed when IsClockwise returns false, so both rings are walked
                // in the same turning direction when triangles are matched between them.
                bool prov = IsClockwise(listpointultima);
                if(!prov){
                    list.Reverse();
                }
                bool prova = IsClockwise(litapointgrt);
                if(!prova){
                    lista.Reverse();
                }
                int sep = 0;
                
                bool verificafinal = false;
                // Finds sep, the first upper-ring position whose point shares a selected triangle
                // with the lower ring's first point. Every line is scanned on each pass, and sep
                // grows by one until such a triangle is found.
                while (!verificafinal){
                for (int k = 0; k < results.Count; k++)
                {
                    String linha = results[k];
                    // Decodes the name: the first character is skipped and the digits up to the
                    // first underscore become n1. Then the text through each underscore is
                    // stripped in turn. Example: "v3_7_12" gives n1=3, the remainder "7_12" gives
                    // n2=7, and "12" gives n3=12.
                    int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                    linha = linha.Replace(linha.Substring(0, linha.IndexOf("_")+1), String.Empty);
                    int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                    linha = linha.Replace(linha.Substring(0, linha.IndexOf("_")+1), String.Empty);
                    int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                    List<int> intlist = new List<int>();
                    intlist.Add(n1);
                    intlist.Add(n2);
                    intlist.Add(n3);
                    // The non-short-circuit & evaluates both sides. The test only asks whether
                    // both IDs are among the triangle's three, in any order.
                    if (intlist.IndexOf(list[0].ID) > -1 & intlist.IndexOf(lista[sep].ID) > -1){
                        verificafinal = true;
                    }
                }
                if(!verificafinal)sep++;
            }

                // y is the upper ring rotated to start at sep. Example: with five points and
                // sep=2, y holds lista[2], lista[3], lista[4], lista[0], lista[1].
                for (int j = sep; j < lista.Count; j++)
                {
                    y.Add(lista[j]);
                }
                for (int j = 0; j < sep; j++)
                {
                    y.Add(lista[j]);
                }
                // Because sep is cleared here, limite below is always y.Count, and y[sep] later
                // means y[0].
                sep = 0;
                // Each band starts with the edge from the lower ring's first point to the matched
                // upper point.
                vertices.Add(new Point3D(list[0].X, list[0].Y, list[0].Z));
                vertices.Add(new Point3D(y[sep].X, y[sep].Y, y[sep].Z));
                // Each pair starts q and m on the two vertices just added (0 and 1 in the first
                // pair). q holds the index of the newest lower-ring vertex, m that of the newest
                // upper-ring vertex, and Counter the index the next appended vertex gets.
                q = Counter;
                m = Counter + 1;
                Counter += 2;

                // i walks the lower ring (list) and posy walks the upper ring (y). Each accepted
                // triangle advances exactly one of them by one point.
                int i = 0;
                int posy = 0;
                int limite;
                if (sep == 0) {
                    limite = y.Count;
                }
                else {
                    limite = sep;
                }
                
                // Runs while both rings still have a next point. It first tries to advance the
                // lower ring with triangle (list[i], y[posy], list[i+1]); otherwise it tries the
                // upper ring with (list[i], y[posy], next upper point).
                while (i < (list.Count - 1) && posy < (limite - 1)) {

                    verificafinal = false;
                    for (int k = 0; k < results.Count; k++) {
                        String linha = results[k];
                        int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                        List<int> intlist = new List<int>();
                        intlist.Add(n1);
                        intlist.Add(n2);
                        intlist.Add(n3);
                        if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(list[i+1].ID) > -1) {
                            verificafinal = true;
                        }
                    }
                    if (verificafinal) {
                        vertices.Add(new Point3D(list[i + 1].X, list[i + 1].Y, list[i + 1].Z));
                        // The new face joins q (the current lower vertex), m (the current upper
                        // vertex) and the vertex just appended, and q then moves to it. Trace for
                        // the first pair: vertices 0 and 1 exist, so this step adds vertex 2 and
                        // face (0,1,2), leaving q=2 and Counter=3.
                        faces.Add(new SmoothTriangle(q, m, Counter));
                        q = Counter;
                        i++;
                        Counter++;
                    }
                    else {
                        int verificapornext = 0;
                        for (int k = 0; k < results.Count; k++) {
                            String linha = results[k];
                            int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                            List<int> intlist = new List<int>();
                            intlist.Add(n1);
                            intlist.Add(n2);
                            intlist.Add(n3);
                            // The next upper position wraps to 0 at the end of y, so an upper step
                            // can reach the ring's start.
                            if ((posy+1) >= y.Count) {
                                verificapornext = 0;
                            }
                            else { verificapornext = posy + 1; }
                            if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(y[verificapornext].ID) > -1) {
                                verificafinal = true;
                            }
                        }
                        if (verificafinal)
                        {
                            // Upper-ring step: it mirrors the lower step, but here m moves to the
                            // new vertex and posy advances, wrapping at y.Count.
                            vertices.Add(new Point3D(y[verificapornext].X, y[verificapornext].Y, y[verificapornext].Z));
                            faces.Add(new SmoothTriangle(q, m, Counter));
                            m = Counter;
                                
                            posy++;
                            if (posy >= y.Count) {
                                posy = 0;
                            }
                            Counter++;
                        }
                    }
                }
                // The main loop stopped because one ring reached its last point. In this branch
                // the lower ring is finished, so the rest of the upper ring is fanned from
                // list[i]. The band is then closed through y[0] and finally list[0].
                if (i == list.Count - 1) {
                    while (posy < (limite - 1))
                    {
                        for (int k = 0; k < results.Count; k++)
                        {
                            String linha = results[k];
                            int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                            List<int> intlist = new List<int>();
                            intlist.Add(n1);
                            intlist.Add(n2);
                            intlist.Add(n3);
                            if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(y[posy + 1].ID) > -1)
                            {
                                verificafinal = true;
                            }
                        }
                        if (verificafinal)
                        {
                            vertices.Add(new Point3D(y[posy + 1].X, y[posy + 1].Y, y[posy + 1].Z));
                            faces.Add(new SmoothTriangle(q, m, Counter));
                            m = Counter;

                            posy++;
                            Counter++;
                        }
                    }
                    for (int k = 0; k < results.Count; k++)
                    {
                        String linha = results[k];
                        int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                        List<int> intlist = new List<int>();
                        intlist.Add(n1);
                        intlist.Add(n2);
                        intlist.Add(n3);
                        // Closing upper triangle back to the upper ring's first point, which is
                        // appended as another vertex copy.
                        if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(y[0].ID) > -1)
                        {
                            verificafinal = true;
                        }
                    }
                    if (verificafinal) {
                        vertices.Add(new Point3D(y[0].X, y[0].Y, y[0].Z));
                        faces.Add(new SmoothTriangle(q, m, Counter));
                        m = Counter;
                        Counter++;
                    }
                    while (posy < (limite - 1))
                    {
                        for (int k = 0; k < results.Count; k++)
                        {
                            String linha = results[k];
                            int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                            List<int> intlist = new List<int>();
                            intlist.Add(n1);
                            intlist.Add(n2);
                            intlist.Add(n3);
                            if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(y[posy + 1].ID) > -1)
                            {
                                verificafinal = true;
                            }
                        }
                        if (verificafinal)
                        {
                            vertices.Add(new Point3D(y[posy + 1].X, y[posy + 1].Y, y[posy + 1].Z));
                            faces.Add(new SmoothTriangle(q, m, Counter));
                            m = Counter;
                            posy++;
                            Counter++;
                        }
                    }
                    // list[0] is appended again without a triangle search. This closes the band
                    // between the last lower vertex q and the last upper vertex m.
                    vertices.Add(new Point3D(list[0].X, list[0].Y, list[0].Z));
                    faces.Add(new SmoothTriangle(q, m, Counter));
                    q = Counter;
                    Counter++;



                }
                else if (posy == (limite - 1)) {
                    // In this branch the upper ring is finished. The rest of the lower ring is
                    // fanned from y[posy], and then the band is closed back to list[0] and y[0].
                    while (i < (list.Count - 1))
                    {
                        for (int k = 0; k < results.Count; k++)
                        {
                            String linha = results[k];
                            int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                            linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                            int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                            List<int> intlist = new List<int>();
                            intlist.Add(n1);
                            intlist.Add(n2);
                            intlist.Add(n3);
                            if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(list[i + 1].ID) > -1)
                            {
                                verificafinal = true;
                            }
                        }
                        if (verificafinal)
                        {
                            vertices.Add(new Point3D(list[i + 1].X, list[i + 1].Y, list[i + 1].Z));
                            faces.Add(new SmoothTriangle(q, m, Counter));
                            q = Counter;
                            i++;
                            Counter++;
                        }
                    }
                    for (int k = 0; k < results.Count; k++)
                    {
                        String linha = results[k];
                        int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                        List<int> intlist = new List<int>();
                        intlist.Add(n1);
                        intlist.Add(n2);
                        intlist.Add(n3);
                        if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(list[0].ID) > -1)
                        {
                            verificafinal = true;
                        }
                    }
                    if (verificafinal)
                    {
                        // i is reset to 0 so that the final search below uses list[0], the lower
                        // point just appended.
                        vertices.Add(new Point3D(list[0].X, list[0].Y, list[0].Z));
                        faces.Add(new SmoothTriangle(q, m, Counter));
                        q = Counter;
                        i = 0;

                        Counter++;
                    }
                    for (int k = 0; k < results.Count; k++)
                    {
                        String linha = results[k];
                        int n1 = Convert.ToInt32(linha.Substring(1, linha.IndexOf("_") - 1));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n2 = Convert.ToInt32(linha.Substring(0, linha.IndexOf("_")));
                        linha = linha.Replace(linha.Substring(0, linha.IndexOf("_") + 1), String.Empty);
                        int n3 = Convert.ToInt32(linha.Substring(0, linha.Length));
                        List<int> intlist = new List<int>();
                        intlist.Add(n1);
                        intlist.Add(n2);
                        intlist.Add(n3);
                        // Closing triangle (list[0], last upper point, y[0]); since sep is 0 here,
                        // y[sep] is the upper ring's first point.
                        if (intlist.IndexOf(list[i].ID) > -1 & intlist.IndexOf(y[posy].ID) > -1 & intlist.IndexOf(y[sep].ID) > -1)
                        {
                            verificafinal = true;
                        }
                    }
                    if (verificafinal)
                    {
                        vertices.Add(new Point3D(y[sep].X, y[sep].Y, y[sep].Z));
                        faces.Add(new SmoothTriangle(q, m, Counter));
                        m = Counter;
                        posy = sep;

                        Counter++;
                    }
                }
            }
            // The whole mesh is assigned once all pairs are done. The surface is then added to the
            // viewport at layer index 0 with a fixed colour.
            surface.Vertices = vertices.ToArray();
            surface.Triangles = faces.ToArray();
            singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);
            singleViewportLayout1.Refresh();
        }
        /// <summary>
        /// Solves every neighbouring layer pair in turn and imports the combined result. The work
        /// is strictly sequential: each solve must finish before its solution is appended, because
        /// every pair reuses one LP file path.
        /// </summary>
        private void manyLayersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same layer-range rule as ImportSolutionSmooth, which recomputes it on import.
            int layerMin = 999, layerMax = 1;
            if (dataGridView1.Columns["Caption"] != null)
            {
                foreach (DataGridViewRow z in dataGridView1.Rows)
                {
                    if (z.Cells["Caption"].Value != null && z.Cells["Caption"].Value.ToString() == "Stem")
                    {
                        if (Convert.ToInt32(z.Cells["layer"].Value) < layerMin)
                        {
                            layerMin = Convert.ToInt32(z.Cells["layer"].Value);
                        }
                        if (Convert.ToInt32(z.Cells["layer"].Value) > layerMax)
                        {

                            layerMax = Convert.ToInt32(z.Cells["layer"].Value);
                        }
                    }
                }
            }
            else
            {
                layerMin = 1;
                layerMax = 7;
            }
            // The combined solution is opened in append mode below. An old file from a previous
            // run is therefore deleted first, or its lines would be imported again.
            if (File.Exists("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol"))
                        {
                            File.Delete("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol");
                        }
            for (int con = layerMin; con < layerMax; con++)
            {
                
                // CreateLP receives the pair and the LP path. The same path is used for every
                // pair, so each model is solved before the next iteration replaces it.
                CreateLP(con, (con+1), "c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\output2.lp");
                // Starts the solver with eight threads and writes this pair's solution to a file
                // numbered by con. WaitForExit blocks until that file is complete.
                Process p = Process.Start("c://gurobi550//win64//bin//gurobi_cl.exe", "Threads=8 ResultFile=c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko" + Convert.ToString(con) + ".sol c://temp//mywork//digit//okinawa//itaji//out//output2.lp");
                p.WaitForExit();
                p.Dispose();
                // Appends the pair's solution file to the combined file in layer order. The
                // importer drops only the combined file's first line by position, so lines that
                // later pairs bring in are handled by its content filters.
                using (var input = File.OpenRead("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko" + Convert.ToString(con)+".sol"))
                using (var output = new FileStream("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol", FileMode.Append, FileAccess.Write, FileShare.None))
                {
                    input.CopyTo(output);
                    input.Close();
                }   
            }
            

            // Imports the combined file as one mesh covering every pair.
            ImportSolutionSmooth("c:\\temp\\mywork\\digit\\okinawa\\itaji\\out\\riesko.sol"); 
        }
        private void importSolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes a bare file name, unlike the absolute output path used by the many-layers
            // handler.
            ImportSolution("riesko.sol");
        }
        private void mirrorZToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Rotation about the X axis by pi. cos is -1, and sin is a tiny nonzero value near
            // 1.2e-16 rather than exactly 0. The net effect negates Y and Z and keeps X, so (1, 2,
            // 3) becomes about (1, -2, -3).
            double cos = Math.Cos(Math.PI);
            double sin = Math.Sin(Math.PI);
            double X = 0;
            double Y = 0;
            double Z = 0;
            double x = 0;
            double y = 0;
            double z = 0;
            // Stops one row short of RowCount, so the grid's last row is left unchanged.
            for (int i = 0; i < dataGridView2.RowCount - 1; i++)
            {
                x = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
                y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
                z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
                X = x * 1 + y * 0 + z * 0;
                Y = x * 0 + y * cos + z * (-sin);
                Z = x * 0 + y * sin + z * cos;
                // Results are written back into the same cells as doubles. Running the command
                // twice returns the points to their start, up to rounding.
                dataGridView2.Rows[i].Cells[2].Value = X;
                dataGridView2.Rows[i].Cells[3].Value = Y;
                dataGridView2.Rows[i].Cells[4].Value = Z;

            }
            // Redraws with SelectedIDsList.IDlist once every row has been updated.
            RedrawCylinders(0, SelectedIDsList.IDlist, 0);
        }
    }
}

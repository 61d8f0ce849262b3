using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using Dordetia;
using System.Linq;
using System.IO;

using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using System.Collections.Concurrent;
using Point3D = devDept.Geometry.Point3D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
	public partial class FormMain : Form
    {
        private int PointsOnStem;
        private int half;
        private List<Point3D> VerticesList;
        private List<IndexTriangle> MeshTriangles;
        private double[] Distances;
        private double[] SquaredDistances;

        #region [Distância e distância quadrática]

        /// <summary>
        /// Líder em distância e distância quadrática
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void compareModelWithPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            #region [Modo de funcionamento]

            // c is always 4 or 8: 8 with 8 or more processors, otherwise 4.
            int c = 4;
            if (Environment.ProcessorCount >= 4)
            {
                c = 4;
            }
            if (Environment.ProcessorCount >= 8)
            {
                c = 8;
            }

            Distances = new double[c];
            SquaredDistances = new double[c];

            #endregion

            // The list is cleared first so errors from an earlier run do not reach the file.
            errVal.Clear(); //limpa a lista que guardará os valores de erro 

            double totDist = 0;
            double totDistSqr = 0;
            // The count is reset because every run recounts the table.
            PointsOnStem = 0;

            //pontos que pertencem ao caule
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                // This filter must match the one in threaderA. Chunk boundaries come from this
                // count, but they index the stem list that threaderA builds.
                if (ds.Tables[0].Rows[ii][8].ToString() == "Stem" || ds.Tables[0].Rows[ii][8].ToString() == "Vertical")
                {
                    PointsOnStem++;
                }
            }

            // This is the size of every chunk except the last. For example, 10 points with c = 8
            // gives half = 1, and the eighth chunk gets 10 - 7 = 3 points.
            half = (int)Math.Floor((double)PointsOnStem / c);

            //pontos pertencentes ao modelo
            VerticesList = new List<Point3D>();
            MeshTriangles = new List<IndexTriangle>();

            #region [Passagem de entidades para listas]

            foreach (Entity ent in singleViewportLayout1.Entities)
            {
                // This is an exact type match, so entities of a class derived from Mesh are
                // skipped.
                if (ent.GetType() == typeof(Mesh))
                {
                    // The triangles of each mesh index its own vertices, which follow those of the
                    // meshes before it.
                    int offset = VerticesList.Count;
                    foreach (Point3D p3d in ent.Vertices)
                    {
                        VerticesList.Add(p3d);
                    }

                    // The triangles are copied out of a clone, and the clone is disposed once its
                    // IndexTriangle values are in the list.
                    var cc = (Mesh)ent.Clone();
                    foreach (IndexTriangle tri in cc.Triangles)
                    {
                        MeshTriangles.Add(new IndexTriangle(tri.V1 + offset, tri.V2 + offset, tri.V3 + offset));
                    }
                    cc.Dispose();
                }
            }
            #endregion

            #region [Recurso técnico]

            if (c == 8) //8 threads
            {
                Thread thread1 = new Thread(new ThreadStart(Trabalhador1));
                thread1.Start();

                Thread thread2 = new Thread(new ThreadStart(Trabalhador2));
                thread2.Start();

                Thread thread3 = new Thread(new ThreadStart(Trabalhador3));
                thread3.Start();

                Thread thread4 = new Thread(new ThreadStart(Trabalhador4));
                thread4.Start();

                Thread thread5 = new Thread(new ThreadStart(Trabalhador5));
                thread5.Start();

                Thread thread6 = new Thread(new ThreadStart(Trabalhador6));
                thread6.Start();

                Thread thread7 = new Thread(new ThreadStart(Trabalhador7));
                thread7.Start();

                Thread thread8 = new Thread(new ThreadStart(Trabalhador8));
                thread8.Start();

                // All threads are started before the first Join, so they run at the same time. The
                // sums below read Distances only after every Join has returned.
                thread1.Join();
                thread2.Join();
                thread3.Join();
                thread4.Join();
                thread5.Join();
                thread6.Join();
                thread7.Join();
                thread8.Join();

                for (int i = 0; i < 7; i++)
                {
                    // Each entry is weighted by the size of its chunk. The first seven chunks hold
                    // half points each and the last holds the rest. For example, with 20 points,
                    // half = 2 and the last chunk holds 20 - 14 = 6.
                    totDist += Distances[i] * half;
                    totDistSqr += SquaredDistances[i] * half;
                }

                // Only the last chunk takes the remainder of the floor division in the half
                // calculation.
                totDist += Distances[7] * (PointsOnStem - (7 * half));
                totDistSqr += SquaredDistances[7] * (PointsOnStem - (7 * half));
            }
            else //4 threads
            {
                Thread thread1 = new Thread(new ThreadStart(Trabalhador4331));
                thread1.Start();

                Thread thread2 = new Thread(new ThreadStart(Trabalhador4332));
                thread2.Start();

                Thread thread3 = new Thread(new ThreadStart(Trabalhador4333));
                thread3.Start();

                Thread thread4 = new Thread(new ThreadStart(Trabalhador4334));
                thread4.Start();

                thread1.Join();
                thread2.Join();
                thread3.Join();
                thread4.Join();

                for (int i = 0; i < 3; i++)
                {
                    totDist += Distances[i] * half;
                    totDistSqr += SquaredDistances[i] * half;
                }

                // With 10 points and c = 4, half = 2: the first three chunks count 2 points each
                // and the last counts 10 - 6 = 4.
                totDist += Distances[3] * (PointsOnStem - 3 * half);
                totDistSqr += SquaredDistances[3] * (PointsOnStem - 3 * half);
            }
            #endregion

            //escreve os resultados no ficheiro txt "pitorito.txt"
            StreamWriter file2 = new StreamWriter("pitorito.txt");
            // The file goes to the current working directory and is overwritten on each run. The
            // header columns must stay in the same order as the values written for each row.
            file2.WriteLine("height   azimuth    amountofCameras    error   Caption");
            foreach (ErrorValue eV in errVal)
            {
                // There is one row per processed point, in the order the entries were added.
                file2.WriteLine(eV.z + "   " + eV.azimuth + "    " + eV.AmountOfCameras + "    " + eV.error + "   " + eV.Caption);
            }
            file2.Close();
            
            //devolve a distância média ao caule e a distância quadrática média
            MessageBox.Show((totDist / PointsOnStem).ToString() + ", " + (totDistSqr / PointsOnStem).ToString());
        }

        /// <summary>
        /// 4 threader A
        /// </summary>
        private void threaderA(List<Point3D> inputVerticesList, List<IndexTriangle> inputTrianglesList, int start, int end, out double minimDistance, out double minimSquareDistance, List<ErrorValue> errorList)
        {
            // The outputs are recomputed from zero on every call. Nothing carries over between
            // chunks.
            minimDistance = 0;
            minimSquareDistance = 0;
            int counter = 0;

            List<FullMeasuredPoint> stemPoints = new List<FullMeasuredPoint>();
            double x = 0, y = 0, z = 0;

            #region [Pontos a caule]

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // This uses the same "Stem" or "Vertical" filter as the count in the click
                // handler, so the positions in [start, end) refer to the same points.
                if (ds.Tables[0].Rows[i][8].ToString() == "Stem" || ds.Tables[0].Rows[i][8].ToString() == "Vertical")
                {
                    int iix = Convert.ToInt32(ds.Tables[0].Rows[i][0]);
                    int iiy = Convert.ToInt32(ds.Tables[0].Rows[i][1]);
                    x = Convert.ToDouble(ds.Tables[0].Rows[i][2]);
                    y = Convert.ToDouble(ds.Tables[0].Rows[i][3]);
                    z = Convert.ToDouble(ds.Tables[0].Rows[i][4]);
                    double azm = Convert.ToDouble(ds.Tables[0].Rows[i][5]);
                    int IAmount = Convert.ToInt32(ds.Tables[0].Rows[i][6]);
                    string CAP = ds.Tables[0].Rows[i][8].ToString();

                    FullMeasuredPoint p3d = new FullMeasuredPoint(iix, iiy, x, y, z);
                    p3d.azimuth = azm;
                    p3d.AmountOfCamerasSeeIt = IAmount;
                    p3d.Caption = CAP;

                    stemPoints.Add(p3d);
                }
            }
            #endregion

            int qtdSemaux = 0;

            // The range is half-open: start is included and end is excluded.
            for (int w = start; w < end; w++)
            {
                Point3D stem = new Point3D()
                {
                    X = stemPoints[w].X,
                    Y = stemPoints[w].Y,
                    Z = stemPoints[w].Z
                };

                //1ª Parte: determinar a distância do ponto medido aos vértices do modelo

                //determinar o ponto do modelo mais perto do ponto medido em mm e mm^2
                double min = double.MaxValue;
                double minSquare = double.MaxValue;
                foreach (Point3D p in inputVerticesList)
                {
                    // Squaring keeps the order of non-negative distances, so both minima come from
                    // the same vertex.
                    double distP2000 = p.DistanceTo(stem);
                    double distP2000Square = Point3D.DistanceSquared(p, stem);
                    if (distP2000 < min)
                    {
                        min = distP2000;
                    }
                    if (distP2000Square < minSquare)
                    {
                        minSquare = distP2000Square;
                    }
                }

                //2ª Parte: determinar a distância do ponto medido aos triângulos do modelo

                foreach (IndexTriangle tri in inputTrianglesList)
                {
                    // These are fresh copies because the TransformBy calls below move p1, p2 and
                    // p3 in place. The vertices held in the shared list must not be changed.
                    Point3D p1 = new Point3D()
                    {
                        X = inputVerticesList[tri.V1].X,
                        Y = inputVerticesList[tri.V1].Y,
                        Z = inputVerticesList[tri.V1].Z
                    };
                    Point3D p2 = new Point3D()
                    {
                        X = inputVerticesList[tri.V2].X,
                        Y = inputVerticesList[tri.V2].Y,
                        Z = inputVerticesList[tri.V2].Z
                    };
                    Point3D p3 = new Point3D()
                    {
                        X = inputVerticesList[tri.V3].X,
                        Y = inputVerticesList[tri.V3].Y,
                        Z = inputVerticesList[tri.V3].Z
                    };

                    double distT1 = p1.DistanceTo(stem);
                    double distT2 = p2.DistanceTo(stem);
                    double distT3 = p3.DistanceTo(stem);

                    // The plane test runs only when all three vertices lie within 20 units of the
                    // point. Any other triangle leaves the vertex result unchanged.
                    if (distT1 <= 20 && distT2 <= 20 && distT3 <= 20)
                    {
                        //cria um plano a partir dos vértices do triângulo
                        Plane plane = new Plane(p1, p2, p3);

                        //encontra o ponto mais perto do vértice colocado no plano e guarda a sua distância
                        double oxy = 0, ozy = 0;
                        plane.ClosestPointTo(stem, ref oxy, ref ozy);
                        // Math.Abs keeps the distance non-negative on either side of the plane.
                        var Pdist = Math.Abs(plane.DistanceTo(stem));
                        var PdistSqr = Math.Pow(Pdist, 2);
                        var pt1 = plane.PointAt(oxy, ozy);

                        //guarda o ponto no plano XOY
                        var xyPlane = new Plane(new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(0, 100, 0));

                        //vetor de translação do primeiro vertice para a origem do referencial global
                        Transformation translaTriangle = new Transformation();
                        // The offsets are read from p1 before p1 itself is moved, so this order
                        // matters. After the translation p1 sits at the origin and the other
                        // points keep their positions relative to it.
                        translaTriangle.Translation(-p1.X, -p1.Y, -p1.Z);

                        p1.TransformBy(translaTriangle);
                        p2.TransformBy(translaTriangle);
                        p3.TransformBy(translaTriangle);
                        // The projected point must get the same translation and rotation as the
                        // vertices. Otherwise it is no longer in the triangle's frame, and the 2D
                        // test compares unrelated coordinates.
                        pt1.TransformBy(translaTriangle);

                        Transformation tRotation = new Transformation();
                        // This lays the triangle's plane onto the XY plane built above, so the
                        // containment test below needs only the X and Y coordinates of the rotated
                        // points.
                        tRotation.Rotation(plane, xyPlane);

                        p1.TransformBy(tRotation);
                        p2.TransformBy(tRotation);
                        p3.TransformBy(tRotation);
                        pt1.TransformBy(tRotation);

                        //se o ponto plano está contido no triângulo então o ponto medido está a uma distância do triângulo igual distância do ponto de origem ao plano
                        bool Contains = Utility.PointInTriangle(pt1.X, pt1.Y, p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);

                        // A triangle wins only when the foot of the perpendicular lies inside it
                        // and is closer than the best distance so far. Triangle edges are never
                        // measured, so a point whose foot misses every triangle keeps its
                        // nearest-vertex distance.
                        if (Contains && Pdist < min) //se tiver distancia menor que a anterior
                        {
                            qtdSemaux++;
                            min = Pdist;
                            // min and minSquare are replaced together, so both always describe the
                            // same nearest feature.
                            minSquare = PdistSqr;
                        }
                    }
                }

                minimDistance += min;
                minimSquareDistance += minSquare;

                counter++;

                ErrorValue val = new ErrorValue();
                val.error = min;
                val.z = stem.Z;
                val.azimuth = stemPoints[w].azimuth;
                val.AmountOfCameras = stemPoints[w].AmountOfCamerasSeeIt;
                val.Caption = stemPoints[w].Caption;
                errorList.Add(val);
            }

            // These become means over the range. If the range is empty, counter is 0 and both
            // results are NaN.
            minimDistance /= counter;
            minimSquareDistance /= counter;
        }

        /// <summary>
        /// 4 thread B
        /// </summary>
        internal static void threaderB(List<Point3D> inputVerticalList, List<Point3D> inputVerticesList, List<IndexTriangle> inputTrianglesList, int start, int end, out double minimDistance, out double minimSquareDistance)
        {
            // Unlike threaderA, the outputs stay sums over the range and are never divided by
            // counter.
            minimDistance = 0;
            minimSquareDistance = 0;
            int counter = 0;
            int qtdSemaux = 0;

            for (int j = start; j < end; j++)
            {
                Point3D pv = inputVerticalList[j];

                //1ª Parte: determinar a distância do ponto medido aos vértices do modelo

                //determinar o ponto do modelo mais perto do ponto medido em mm e mm^2
                double min = double.MaxValue;
                double minSquare = double.MaxValue;
                foreach (Point3D p in inputVerticesList)
                {
                    double distP2000 = p.DistanceTo(pv);
                    double distP2000Square = Point3D.DistanceSquared(p, pv);
                    if (distP2000 < min)
                    {
                        min = distP2000;
                    }
                    if (distP2000Square < minSquare)
                    {
                        minSquare = distP2000Square;
                    }
                }

                //2ª Parte: determinar a distância do ponto medido aos triângulos do modelo

                foreach (IndexTriangle tri in inputTrianglesList)
                {
                    Point3D p1 = new Point3D()
                    {
                        X = inputVerticesList[tri.V1].X,
                        Y = inputVerticesList[tri.V1].Y,
                        Z = inputVerticesList[tri.V1].Z
                    };
                    Point3D p2 = new Point3D()
                    {
                        X = inputVerticesList[tri.V2].X,
                        Y = inputVerticesList[tri.V2].Y,
                        Z = inputVerticesList[tri.V2].Z
                    };
                    Point3D p3 = new Point3D()
                    {
                        X = inputVerticesList[tri.V3].X,
                        Y = inputVerticesList[tri.V3].Y,
                        Z = inputVerticesList[tri.V3].Z
                    };

                    double distT1 = p1.DistanceTo(pv);
                    double distT2 = p2.DistanceTo(pv);
                    double distT3 = p3.DistanceTo(pv);

                    if (distT1 <= 20 && distT2 <= 20 && distT3 <= 20)
                    {
                        //cria um plano a partir dos vértices do triângulo
                        Plane plane = new Plane(p1, p2, p3);

                        //encontra o ponto mais perto do vértice colocado no plano e guarda a sua distância
                        double oxy = 0, ozy = 0;
                        plane.ClosestPointTo(pv, ref oxy, ref ozy);
                        var Pdist = Math.Abs(plane.DistanceTo(pv));
                        var PdistSqr = Math.Pow(Pdist, 2);
                        var pt1 = plane.PointAt(oxy, ozy);

                        //guarda o ponto no plano XOY
                        var xyPlane = new Plane(new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(0, 100, 0));

                        //vetor de translação do primeiro vertice para a origem do referencial global
                        Transformation translaTriangle = new Transformation();
                        translaTriangle.Translation(-p1.X, -p1.Y, -p1.Z);

                        p1.TransformBy(translaTriangle);
                        p2.TransformBy(translaTriangle);
                        p3.TransformBy(translaTriangle);
                        pt1.TransformBy(translaTriangle);

                        Transformation tRotation = new Transformation();
                        tRotation.Rotation(plane, xyPlane);

                        p1.TransformBy(tRotation);
                        p2.TransformBy(tRotation);
                        p3.TransformBy(tRotation);
                        pt1.TransformBy(tRotation);

                        //se o ponto plano está contido no triângulo então o ponto medido está a uma distância do triângulo igual distância do ponto de origem ao plano
                        bool Contains = Utility.PointInTriangle(pt1.X, pt1.Y, p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);

                        if (Contains && Pdist < min) //se tiver distancia menor que a anterior
                        {
                            qtdSemaux++;
                            min = Pdist;
                            minSquare = PdistSqr;
                        }
                    }
                }

                minimDistance += min;
                minimSquareDistance += minSquare;

                counter++;
            }
        }

        #endregion

        /// <summary>
        /// Líder em distância e distância quadrática, sem threads
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //pontos pertencentes ao modelo
            List<Point3D> VerticesList = new List<Point3D>();
            List<Point3D> VerticalList = new List<Point3D>();
            List<IndexTriangle> MeshTriangles = new List<IndexTriangle>();

            #region [Passagem de entidades para listas]

            foreach (Entity ent in singleViewportLayout1.Entities)
            {
                if (ent.GetType() == typeof(Mesh))
                {
                    int offset = VerticesList.Count;
                    foreach (Point3D p3d in ent.Vertices)
                    {
                        VerticesList.Add(p3d);
                    }

                    var cc = (Mesh)ent.Clone();
                    foreach (IndexTriangle tri in cc.Triangles)
                    {
                        MeshTriangles.Add(new IndexTriangle(tri.V1 + offset, tri.V2 + offset, tri.V3 + offset));
                    }
                    cc.Dispose();
                }
            }

            #endregion

            #region [Construção da lista de pontos a caule]

            double x = 0, y = 0, z = 0;

            // The totals are reset so that sums from an earlier run do not carry over.
            ComparisonResults.totalDistance = 0;
            ComparisonResults.totalSquareDistance = 0;

            //quantidade de pontos processados
            int processedPoints = 0;

            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                // This path takes only "Stem" rows; "Vertical" rows are left out.
                if (ds.Tables[0].Rows[ii][8].ToString() == "Stem")
                {
                    x = Convert.ToDouble(ds.Tables[0].Rows[ii][2]);
                    y = Convert.ToDouble(ds.Tables[0].Rows[ii][3]);
                    z = Convert.ToDouble(ds.Tables[0].Rows[ii][4]);

                    VerticalList.Add(new Point3D(x, y, z));
                }
            }
            #endregion

            //contador de interseção com o plano
            int counter = 0;

            #region [Distância do ponto ao modelo]

            for (int j = 0; j < VerticalList.Count; j++)
            {
                // VerticalList holds only the Stem rows, so each of its points is measured.
                {
                    Point3D pv = VerticalList[j];

                    //1ª Parte: determinar a distância do ponto medido aos vértices do modelo

                    //determinar o ponto do modelo mais perto do ponto medido em mm e mm^2
                    double min = double.MaxValue;
                    double minSquare = double.MaxValue;
                    foreach (Point3D p in VerticesList)
                    {
                        double distP2000 = p.DistanceTo(pv);
                        double distP2000Square = Point3D.DistanceSquared(p, pv);
                        if (distP2000 < min)
                        {
                            min = distP2000;
                        }
                        if (distP2000Square < minSquare)
                        {
                            minSquare = distP2000Square;
                        }
                    }

                    //2ª Parte: determinar a distância do ponto medido aos triângulos do modelo

                    foreach (IndexTriangle tri in MeshTriangles)
                    {
                        // Every triangle is tested here, with no distance pre-filter. The copies
                        // protect VerticesList from the TransformBy calls below.
                        Point3D p1 = new Point3D()
                        {
                            X = VerticesList[tri.V1].X,
                            Y = VerticesList[tri.V1].Y,
                            Z = VerticesList[tri.V1].Z
                        };
                        Point3D p2 = new Point3D()
                        {
                            X = VerticesList[tri.V2].X,
                            Y = VerticesList[tri.V2].Y,
                            Z = VerticesList[tri.V2].Z
                        };
                        Point3D p3 = new Point3D()
                        {
                            X = VerticesList[tri.V3].X,
                            Y = VerticesList[tri.V3].Y,
                            Z = VerticesList[tri.V3].Z
                        };

                        //cria um plano a partir dos vértices do triângulo
                        Plane plane = new Plane(p1, p2, p3);

                        //encontra o ponto mais perto do vértice colocado no plano e guarda a sua distância
                        double oxy = 0, ozy = 0;
                        plane.ClosestPointTo(pv, ref oxy, ref ozy);
                        var Pdist = Math.Abs(plane.DistanceTo(pv));
                        var PdistSqr = Math.Pow(Pdist, 2);
                        var pt1 = plane.PointAt(oxy, ozy);

                        //guarda o ponto no plano XOY
                        var xyPlane = new Plane(new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(0, 100, 0));

                        //vetor de translação do primeiro vertice para a origem do referencial global
                        Transformation translaTriangle = new Transformation();
                        translaTriangle.Translation(-p1.X, -p1.Y, -p1.Z);

                        p1.TransformBy(translaTriangle);
                        p2.TransformBy(translaTriangle);
                        p3.TransformBy(translaTriangle);
                        pt1.TransformBy(translaTriangle);

                        Transformation tRotation = new Transformation();
                        tRotation.Rotation(plane, xyPlane);

                        p1.TransformBy(tRotation);
                        p2.TransformBy(tRotation);
                        p3.TransformBy(tRotation);
                        pt1.TransformBy(tRotation);

                        //se o ponto plano está contido no triângulo então o ponto medido está a uma distância do triângulo igual distância do ponto de origem ao plano
                        bool Contains = Utility.PointInTriangle(pt1.X, pt1.Y, p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);

                        if (Contains && Pdist < min) //se tiver distancia menor que a anterior
                        {
                            ++counter;
                            min = Pdist;
                            minSquare = PdistSqr;
                        }
                    }

                    // These hold running sums. They become means only after the division that
                    // follows the loop.
                    ComparisonResults.totalDistance += min;
                    ComparisonResults.totalSquareDistance += minSquare;

                    processedPoints++;
                }
            }
            #endregion

            // counter is the number of times a triangle distance replaced the current minimum.
            MessageBox.Show(counter.ToString());
            // If no point was processed, processedPoints is 0 and both means are NaN.
            ComparisonResults.totalDistance /= processedPoints;
            ComparisonResults.totalSquareDistance /= processedPoints;
        }

        /// <summary>
        /// Líder em distância e distância quadrática, sem threads - termo de finalização
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            double d = ComparisonResults.totalDistance;
            // This runs after DoWork has finished, so both values are already means.
            MessageBox.Show(d.ToString() + ", " + ComparisonResults.totalSquareDistance.ToString());
        }
    }
}

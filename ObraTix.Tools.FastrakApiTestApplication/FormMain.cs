/*
 * Main window of a tool that reads a 3D tracker through FtDevice events, stores the samples in
 * DataSets shown in two grids, and draws them in a 3D viewport. During stylus polling, each sample
 * becomes a row in ds2, and the rows are redrawn as bars between consecutive points. In continuous
 * mode, spaced samples go into ds, or, once the polling handler sets PointerOn, the samples move
 * and click the mouse cursor. All redraw methods read the same column layout: 0 id, 1 type or
 * layer, 2–4 X/Y/Z, 8 diameter, 9 year. FormMain_Load has to run before data arrives, because it
 * builds ds's table, subscribes the handlers and resets the PollingData counters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Eyeshot.Triangulation;
using devDept.Eyeshot.Translators;
using System.Linq;
using System.Resources;
using ObraTix.Polhemus.Fastrak;
using System.Media;

using Point = System.Drawing.Point;
using Timer = System.Windows.Forms.Timer;



namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {


        /// <summary>
        /// Continuous-mode points: eight columns (Id, layer, X, Y, Z, az, el, roll) created in
        /// FormMain_Load, bound to dataGridView1 and drawn by RedrawPoints.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Axis rows from stylus polling: 0 id, 1 type text, 2–4 position, 5–7 az/el/roll, 8
        /// diameter, 9 year, plus one more column; read by RedrawCylinders and
        /// RedrawCylindersInHeightInverval, and its first table must exist before any stylus data
        /// arrives.
        /// </summary>
        private DataSet ds2 = new DataSet();
        /// <summary>
        /// Rows drawn by the two Appending methods, which add entities on top of whatever the
        /// viewport already holds instead of clearing it.
        /// </summary>
        public DataSet apendingDS = new DataSet();
        private DataSet ds3 = new DataSet();
        private DataSet DisksDataSet = new DataSet();
        /// <summary>
        /// Last accepted stylus position, shared by the polling and continuous handlers; in the
        /// polling handler the origin means "no previous point", so the first distance reads as
        /// zero.
        /// </summary>
        Point3D PreviousPosition = new Point3D(0, 0, 0);
        Point PreviousMousePosition = new Point(300, 200);


        // Stopwatch
        private Stopwatch Stopky = new Stopwatch();

        // Buzzer
        private SoundPlayer simpleSound = new SoundPlayer(@"alarm_beep2.wav");


        private Mesh surface = new Mesh();


        private List<FullTriangle> fullTriangles = new List<FullTriangle>();
        StringBuilder ConstraintsOverlapping = new StringBuilder(200000000);

        List<ErrorValue> errVal = new List<ErrorValue>();


            


        public FormMain()
        {
            // FtDevice receives the context current on the thread building the form, before any
            // control exists; the handlers wired in FormMain_Load write straight to grids and the
            // viewport.
            FtDevice.EventsSynchronizationContext = SynchronizationContext.Current;
            InitializeComponent();


            singleViewportLayout1.Unlock("YOUR-EYESHOT-LICENSE-KEY");
            singleViewportLayout1.WorkCompleted += new ViewportLayout.WorkCompletedEventHandler(viewport1_WorkCompleted);
            // Mono's grids raise no UserDeletedRow after the Delete key has removed rows: the key's
            // release redraws as that event does (the cylinder grid once its table is built).
            dataGridView1.KeyUp += (s, e) => { if (e.KeyCode == Keys.Delete) dataGridView1_UserDeletedRow(s, null); };
            dataGridView2.KeyUp += (s, e) => { if (e.KeyCode == Keys.Delete && ds2.Tables.Count > 0) dataGridView2_UserDeletedRow(s, null); };
        }




        /// <summary>
        /// Redraws the ds2 axis as solid cylinders trimmed to the height slab between bottom and
        /// upper, then reports the summed volume and length of what remains in a message box.
        /// </summary>
        public void RedrawCylindersInHeightInverval(double bottom, double upper)
        {
            // Everything is cleared, so after this call only the trimmed slab and the first joint
            // are visible.
            singleViewportLayout1.Entities.Clear();
            double volume = 0;
            double length = 0;
            // Each pass looks at one pair of consecutive rows, i-1 and i; a table with fewer than
            // two rows draws nothing but still shows the zero totals.
            for (int i = 1; i < ds2.Tables[0].Rows.Count; i++)
            {
                string beforeType = ds2.Tables[0].Rows[i - 1][1].ToString();
                string type = ds2.Tables[0].Rows[i][1].ToString();

                uint ID=0;

                // Column 1 holds the type text. The first row is drawn as a joint, once, only when
                // it and the second row are both "A" rows.
                if (i == 1 && (ds2.Tables[0].Rows[0][1].ToString().Contains("A") && ds2.Tables[0].Rows.Count == 1 || ds2.Tables[0].Rows[0][1].ToString().Contains("A") && ds2.Tables[0].Rows[1][1].ToString().Contains("A")))
                {
                    // The first row's position, columns 2–4, becomes a small joint that is added
                    // only when the selection list is empty or holds its id.
                    double x = Convert.ToDouble(ds2.Tables[0].Rows[0][2]);
                    double y = Convert.ToDouble(ds2.Tables[0].Rows[0][3]);
                    double z = Convert.ToDouble(ds2.Tables[0].Rows[0][4]);

                    var joint = new Joint(x, y, z, 0.5, 1);
                    UInt32.TryParse(ds2.Tables[0].Rows[0][0].ToString(), out ID);
                    if (SelectedIDsList.IDlist.Count == 0 || SelectedIDsList.IDlist.IndexOf(ID) >= 0) //zkontroluje zda je bod v okne pro vyber bordovych os
                    {
                        singleViewportLayout1.Entities.Add(joint, 1);
                    }

                    // EntityData is set whether or not the joint was added to the viewport.
                    joint.EntityData = new SegmentData(ID, 0, 1, "");
                }




                // A segment runs from row i-1 to row i when the earlier row's type contains "A" or
                // "S" and the current one has no "A". For example, "*^/A1/S1" followed by "/S2"
                // gives a cylinder, whereas "/S2" followed by "...A..." gives none.
                if (beforeType.Contains("A") & !type.Contains("A") || beforeType.Contains("S") & !type.Contains("A"))
                {
                    double x = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][2]);
                    double y = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][3]);
                    double z = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][4]);

                    double x2 = Convert.ToDouble(ds2.Tables[0].Rows[i][2]);
                    double y2 = Convert.ToDouble(ds2.Tables[0].Rows[i][3]);
                    double z2 = Convert.ToDouble(ds2.Tables[0].Rows[i][4]);

                    double diameterOfCylinder = 2;


                    // A failed parse leaves 0, so an empty or non-numeric column 8 falls back to 2
                    // below, giving a radius of 1.
                    double.TryParse(ds2.Tables[0].Rows[i][8].ToString(), out diameterOfCylinder);
                    if (diameterOfCylinder == 0)
                    {
                        diameterOfCylinder = 2;
                    }

                    // Column 8 holds a diameter, so the radius passed in is half of it; 50 is the
                    // slice count of the cylinder mesh.
                    Mesh cylinder = Mesh.CreateCylinder(diameterOfCylinder * 0.5, new Point3D(x, y, z), new Point3D(x2, y2, z2), 50);
                    cylinder.SmoothingAngle = 0.1;

                    short axisYear;
                    bool parsedYear = short.TryParse(ds2.Tables[0].Rows[i][9].ToString(), out axisYear);


                    // The segment is labelled with its start row's id; the year comes from the end
                    // row's column 9.
                    UInt32.TryParse(ds2.Tables[0].Rows[i - 1][0].ToString(), out ID);

                    int layerOfCylinder = 0;             
                    // Column 1 holds type text such as "/S3", which does not parse as an integer,
                    // so the layer stays 0 for such rows.
                    int.TryParse(ds2.Tables[0].Rows[i - 1][1].ToString(), out layerOfCylinder);

                    if (parsedYear)
                    {
                        cylinder.EntityData = new SegmentData(ID, axisYear, layerOfCylinder, "");
                    }
                    else
                    {
                        cylinder.EntityData = new SegmentData(ID, 0,layerOfCylinder, "");
                    }
                    // Horizontal plane at z = upper, built from three points at that height and
                    // flipped so that it faces the opposite way from the bottom plane; the two
                    // cuts then trim from opposite sides.
                    var cut = new Plane(new Point3D(-500, -500, upper), new Point3D(500, 0, upper), new Point3D(0, -500, upper));
                    cut.Flip();

                    // Horizontal plane at z = bottom, the lower bound of the slab.
                    var cutd = new Plane(new Point3D(-500, -500, bottom), new Point3D(500, 0, bottom), new Point3D(0, -500, bottom));

                    // Only cylinders whose bounding box overlaps the open interval (bottom, upper)
                    // in Z are cut, measured and drawn; those entirely above or below add nothing
                    // to the totals.
                    if (cylinder.BoxMin.Z < upper && cylinder.BoxMax.Z > bottom)
                    {
                        cylinder.CutBy(cut);
                        cylinder.CutBy(cutd);

                        // The volume is taken from the trimmed mesh's vertices and triangles, so
                        // it counts only the part inside the slab.
                        VolumeProperties data = new VolumeProperties(cylinder.Vertices, cylinder.Triangles);
                        volume += data.Volume;
                        // The length adds the diagonal of the trimmed piece's bounding box, which
                        // includes its width as well as its run along the axis.
                        length += cylinder.BoxSize.Diagonal;
                        singleViewportLayout1.Entities.Add(cylinder, 3);
                    }
                }


                
            }
            singleViewportLayout1.Refresh();
            // The message reads "bottom, upper :volume; length: length", using each value's
            // default ToString formatting.
            MessageBox.Show((bottom).ToString() + ", " + upper.ToString() + " :" + volume.ToString() + "; length: " + length.ToString());
        }
        /// <summary>
        /// Draws apendingDS on top of the current scene without clearing it, using the same pairing
        /// rules as the ds2 redraws, with larger joints (radius 2), thin bars and no filtering, all
        /// on layer 0.
        /// </summary>
        public void RedrawAppendingCylinders()
        {
            for (int i = 1; i < apendingDS.Tables[0].Rows.Count; i++)
            {
                string beforeType = apendingDS.Tables[0].Rows[i - 1][1].ToString();
                string type = apendingDS.Tables[0].Rows[i][1].ToString();

                // The first row gets a joint only when it and the second row both contain "A".
                if (i == 1 && (apendingDS.Tables[0].Rows[0][1].ToString().Contains("A") && apendingDS.Tables[0].Rows.Count == 1 || apendingDS.Tables[0].Rows[0][1].ToString().Contains("A") && apendingDS.Tables[0].Rows[1][1].ToString().Contains("A")))
                {
                    double x = Convert.ToDouble(apendingDS.Tables[0].Rows[0][2]);
                    double y = Convert.ToDouble(apendingDS.Tables[0].Rows[0][3]);
                    double z = Convert.ToDouble(apendingDS.Tables[0].Rows[0][4]);

                    var joint = new Joint(x, y, z, 2, 1);
                    singleViewportLayout1.Entities.Add(joint, 0);

                    uint ID = 0;
                    UInt32.TryParse(apendingDS.Tables[0].Rows[0][0].ToString(), out ID);
                    int ID2 = Convert.ToInt32(ID);
                    // These joints carry a plain int id as EntityData, whereas the bars and the
                    // ds2 entities carry SegmentData, so code that reads EntityData meets both
                    // kinds.
                    joint.EntityData = ID2;
                }

                if (beforeType.Contains("A") & !type.Contains("A") || beforeType.Contains("S") & !type.Contains("A"))
                {
                    double x = Convert.ToDouble(apendingDS.Tables[0].Rows[i - 1][2]);
                    double y = Convert.ToDouble(apendingDS.Tables[0].Rows[i - 1][3]);
                    double z = Convert.ToDouble(apendingDS.Tables[0].Rows[i - 1][4]);

                    double x2 = Convert.ToDouble(apendingDS.Tables[0].Rows[i][2]);
                    double y2 = Convert.ToDouble(apendingDS.Tables[0].Rows[i][3]);
                    double z2 = Convert.ToDouble(apendingDS.Tables[0].Rows[i][4]);

                    double diameterOfCylinder = 2;

                    double.TryParse(apendingDS.Tables[0].Rows[i][8].ToString(), out diameterOfCylinder);
                    if (diameterOfCylinder == 0)
                    {
                        diameterOfCylinder = 2;
                    }

                    // Bar with 8 sides, lighter than the 50-slice mesh used for the trimmed
                    // cylinders; the radius is half the column 8 diameter.
                    var bar = new Bar(x, y, z, x2, y2, z2, diameterOfCylinder * 0.5, 8);
                    short axisYear;

                    UInt32 ID = 0;
                    UInt32.TryParse(apendingDS.Tables[0].Rows[i - 1][0].ToString(), out ID);
                    bool parsedYear = short.TryParse(apendingDS.Tables[0].Rows[i][9].ToString(), out axisYear);
                    int layerOfCylinder = 0;
                    int.TryParse(apendingDS.Tables[0].Rows[i - 1][1].ToString(), out layerOfCylinder);
                    if (parsedYear)
                    {
                        bar.EntityData = new SegmentData(ID, axisYear, layerOfCylinder, "");
                    }
                    else
                    {
                        bar.EntityData = new SegmentData(ID, 0, layerOfCylinder, "");
                    }
                    singleViewportLayout1.Entities.Add(bar, 0);
                }
                
                // Where two "A" rows follow each other, the second one is marked with a joint at
                // its own position.
                if (beforeType.Contains("A") & type.Contains("A"))
                {
                     
                    double x = Convert.ToDouble(apendingDS.Tables[0].Rows[i][2]);
                    double y = Convert.ToDouble(apendingDS.Tables[0].Rows[i][3]);
                    double z = Convert.ToDouble(apendingDS.Tables[0].Rows[i][4]);

                    var joint = new Joint(x, y, z, 2, 1);
                    singleViewportLayout1.Entities.Add(joint, 0);

                    uint ID =0;
                    UInt32.TryParse(apendingDS.Tables[0].Rows[i][0].ToString(), out ID);
                    int ID2 = Convert.ToInt32(ID);
                    joint.EntityData = ID2;
                }
            }
            singleViewportLayout1.Refresh();
        }
        /// <summary>
        /// Redraws the whole ds2 axis as bars and joints after clearing the viewport, drawing only
        /// bars that pass the diameter, selection and year filters; the polling handler calls it
        /// with 0 and 0, which disables both numeric filters.
        /// </summary>
        public void RedrawCylinders(double limitBottomDiameter, List<UInt32> SelectedIDs, int limityear)
        {
            singleViewportLayout1.Entities.Clear();
            for (int i = 1; i < ds2.Tables[0].Rows.Count; i++)
            {
                string beforeType = ds2.Tables[0].Rows[i - 1][1].ToString();
                string type = ds2.Tables[0].Rows[i][1].ToString();
                UInt32 ID = 0;

                // Same first-row joint rule as in the other redraws: drawn only when rows 0 and 1
                // both contain "A".
                if (i == 1 && (ds2.Tables[0].Rows[0][1].ToString().Contains("A") && ds2.Tables[0].Rows.Count == 1 || ds2.Tables[0].Rows[0][1].ToString().Contains("A") && ds2.Tables[0].Rows[1][1].ToString().Contains("A")))
                {
                    double x = Convert.ToDouble(ds2.Tables[0].Rows[0][2]);
                    double y = Convert.ToDouble(ds2.Tables[0].Rows[0][3]);
                    double z = Convert.ToDouble(ds2.Tables[0].Rows[0][4]);

                    var joint = new Joint(x, y, z, 0.5, 1);
                    UInt32.TryParse(ds2.Tables[0].Rows[0][0].ToString(), out ID);
                    if (SelectedIDsList.IDlist.Count == 0 || SelectedIDsList.IDlist.IndexOf(ID) >= 0)
                    {
                        singleViewportLayout1.Entities.Add(joint, 1);
                    }

                    joint.EntityData = new SegmentData(ID, 0, 1, "");
                }



                if (beforeType.Contains("A") & !type.Contains("A") || beforeType.Contains("S") & !type.Contains("A"))
                {
                    double x = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][2]);
                    double y = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][3]);
                    double z = Convert.ToDouble(ds2.Tables[0].Rows[i - 1][4]);

                    double x2 = Convert.ToDouble(ds2.Tables[0].Rows[i][2]);
                    double y2 = Convert.ToDouble(ds2.Tables[0].Rows[i][3]);
                    double z2 = Convert.ToDouble(ds2.Tables[0].Rows[i][4]);

                    double diameterOfCylinder = 2;

                   





                    double.TryParse(ds2.Tables[0].Rows[i][8].ToString(), out diameterOfCylinder);
                    if (diameterOfCylinder == 0)
                    {
                        diameterOfCylinder = 2;
                    }
                    // The bar is built and tagged before filtering, but it is added to the
                    // viewport only if every test below passes.
                    var bar = new Bar(x, y, z, x2, y2, z2, diameterOfCylinder * 0.5, 8);
                    
                    short axisYear;
                    // When column 9 does not parse, axisYear is 0, so an undated segment passes
                    // any positive year limit.
                    bool parsedYear = short.TryParse(ds2.Tables[0].Rows[i][9].ToString(), out axisYear);
                    


                    UInt32.TryParse(ds2.Tables[0].Rows[i - 1][0].ToString(), out ID);

                    int layerOfCylinder = 0;
                    int.TryParse(ds2.Tables[0].Rows[i - 1][1].ToString(), out layerOfCylinder);
                    
                    if (parsedYear)
                    {
                        bar.EntityData = new SegmentData(ID, axisYear, layerOfCylinder, "");

                    }
                    else
                    {
                        bar.EntityData = new SegmentData(ID, 0, layerOfCylinder, "");
                    }

                   
                   

                    // With limitBottomDiameter 3, a diameter 2 bar is dropped. With limityear
                    // 1900, a bar with year 1850 or with no year is kept, and one with year 1950
                    // is dropped.
                    if (diameterOfCylinder >= limitBottomDiameter)
                    {
                        if (SelectedIDsList.IDlist.Count == 0 || SelectedIDsList.IDlist.IndexOf(ID) >= 0) //zkontroluje zda je bod v okne pro vyber bordovych os
                        {
                                if (axisYear < limityear || limityear == 0)
                                {
                                singleViewportLayout1.Entities.Add(bar, 3);
                                }
                            
                        }
                    }
                }


                
                // Joints for consecutive "A" rows follow only the selection filter, not the
                // diameter or year filters.
                if (beforeType.Contains("A") & type.Contains("A"))
                {

                    double x = Convert.ToDouble(ds2.Tables[0].Rows[i][2]);
                    double y = Convert.ToDouble(ds2.Tables[0].Rows[i][3]);
                    double z = Convert.ToDouble(ds2.Tables[0].Rows[i][4]);

                    var joint = new Joint(x, y, z, 0.5, 1);
                    UInt32.TryParse(ds2.Tables[0].Rows[i][0].ToString(), out ID);
                    joint.EntityData = new SegmentData(ID, 0, 1, "");
                    if (SelectedIDsList.IDlist.Count == 0 || SelectedIDsList.IDlist.IndexOf(ID) >= 0)
                    {
                        singleViewportLayout1.Entities.Add(joint, 1);
                    }
                }
                
            }
            singleViewportLayout1.Refresh();
        }

        /// <summary>
        /// Appends one joint per apendingDS row to the current scene without clearing it; joints
        /// whose layer is not LayerToShow are added hidden, so changing visibility later needs no
        /// rebuild.
        /// </summary>
        public void RedrawAppendingPoints()
        {
            int layer;
            double x;
            double y;
            double z;
            uint ID;
            Joint joint;

            foreach (DataRow dr in apendingDS.Tables[0].Rows)
            {
                layer = 0;


                // When WorkingWithPoints is false, every row is treated as layer 0, which is
                // visible only when LayerToShow is also 0.
                if (WorkingWithPoints)
                {

                    layer = Convert.ToInt16(dr[1]);

                }

                x = Convert.ToDouble(dr[2]);
                y = Convert.ToDouble(dr[3]);
                z = Convert.ToDouble(dr[4]);
                ID = Convert.ToUInt32(dr[0]);


                joint = new Joint(x, y, z, 0.5, 1);
                joint.ColorMethod = colorMethodType.byEntity;
                joint.EntityData = (new SegmentData(ID, 0, layer, ""));

                if (LayerToShow == 0 || LayerToShow == layer)
                {
                    joint.Visible = true;
                }
                else
                {
                    joint.Visible = false;
                }

                // Hidden joints are still added, so they stay in Entities with Visible false.
                singleViewportLayout1.Entities.Add(joint, 1);



            }
            singleViewportLayout1.Invalidate();
        }
        /// <summary>
        /// Rebuilds the viewport from ds. Rows with layer 100000 or above become thin polylines,
        /// one per layer value, and the other rows become joints shown or hidden by layer.
        /// </summary>
        public void RedrawPoints(int LayerToShow)
        {
            singleViewportLayout1.Entities.Clear();
            UInt32 ID = 0;


            double x = 0;
            double y = 0;
            double z = 0;

          
            // The layer of the previous polyline row; it starts at 0, so the first line row always
            // starts a new polyline.
            int lastLayer = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int layer = 0;
                if (WorkingWithPoints)
                {
                   
                        layer = Convert.ToInt16(dr[1]);
                    
                }
                double x2 = Convert.ToDouble(dr[2]);
                double y2 = Convert.ToDouble(dr[3]);
                double z2 = Convert.ToDouble(dr[4]);
                ID = Convert.ToUInt32(dr[0]);


                // ID is reused as a running index within one line layer. For rows with layers
                // 100000, 100000 and 100001, the first gives ID 1 and only stores its point, the
                // second gives ID 2 and a bar from the first point, and the third resets to ID 1
                // and starts a new polyline.
                if (layer >= 100000) //if the line is for creation of the lines?
                {
                    if (layer != lastLayer)
                    {
                        ID = 0;
                    }
                    ID++;
                    if (ID > 1)
                    {
                        var bar = new Bar(x, y, z, x2, y2, z2, 0.1, 4);
                        bar.EntityData = new SegmentData(ID, 0, 1, "");
                        singleViewportLayout1.Entities.Add(bar, 2);
                    }
                    // This point becomes the start of the next bar in the same layer.
                    x = x2;
                    y = y2;
                    z = z2;
                    lastLayer = layer;


                }
                else
                {
                    // Points below the line threshold become joints coloured by entity and tagged
                    // with their row id and layer.
                    var joint = new Joint(x2, y2, z2, 0.5, 1);
                    joint.ColorMethod = colorMethodType.byEntity;
                    joint.EntityData = (new SegmentData(ID, 0, layer, ""));

                    // The parameter LayerToShow hides any member of the same name here; 0 shows
                    // every layer.
                    if (LayerToShow == 0 || LayerToShow == layer)
                    {
                        joint.Visible = true;
                    }
                    else
                    {
                        joint.Visible = false;
                    }

                    // Adding our dots to the Eyeshot.
                    singleViewportLayout1.Entities.Add(joint);
                }
            }
            singleViewportLayout1.Invalidate();
            
           
        }


        /// <summary>
        /// User settings such as MinPointDistance are written back when the window closes.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.Save();
        }


        /// <summary>
        /// Handles each polled stylus sample by adding a row to ds2 and redrawing the axis, or, on
        /// a large move combined with a large roll change, switching the device to continuous
        /// pointer mode.
        /// </summary>
        private void FtDeviceStylusDataReceivedSynchronized(StylusData data)
        {
            if (data.DataValid && FtDevice.IsInAnyPollingMode())
            {
                // SegmentCounter 1 marks the start of a new axis, so the previous position is
                // reset to the origin sentinel.
                if (PollingData.SegmentCounter == 1)
                { PreviousPosition.X = 0;
                  PreviousPosition.Y = 0;
                  PreviousPosition.Z = 0;
                }
                Point3D actualPosition = new Point3D(data.Data.x, data.Data.y, data.Data.z); // This is a position of a point.
                double actualRotation = data.Data.roll;


                double distance = 0;


                // The origin stands for "no previous point", so the first sample of an axis has
                // distance 0 and cannot trigger the mode switch below.
                if (PreviousPosition.X == 0 & PreviousPosition.Y == 0 & PreviousPosition.Z == 0)
                {
                    distance = 0;
                }
                else
                {
                    distance = Point3D.Distance(PreviousPosition, actualPosition);

                }
                int maxLayer = int.MinValue;

                for (int ds2RowsCounter = 0; ds2RowsCounter < ds2.Tables[0].Rows.Count; ds2RowsCounter++)
                {
                    // Convert.ToInt16 below throws on DBNull, so rows with no value in column 0
                    // are removed before the maximum is taken; the next row then takes this index.
                    if (ds2.Tables[0].Rows[ds2RowsCounter].IsNull(0))
                    {
                        ds2.Tables[0].Rows.RemoveAt(ds2RowsCounter);
                        ds2RowsCounter--;
                    }
                }

                // Column 0 is read as Int16, and each new row takes the largest value plus one, so
                // successive samples get 1, 2, 3 and so on.
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    int layer = Convert.ToInt16(dr[0]);
                    maxLayer = Math.Max(maxLayer, layer);
                }
                // An empty table leaves int.MinValue, which is clamped to 0 so that the first row
                // gets 1.
                if (maxLayer <0)
                {
                    maxLayer = 0;
                }

                if (PollingData.SegmentCounter == 1)
                {
                    // The first sample of an axis is typed "*^/A1/S1". Because that contains "A",
                    // the following "/S" rows draw bars from it.
                    AddRows(dataGridView2, ds2.Tables[0], () => ds2.Tables[0].Rows.Add(maxLayer + 1, "*^/A1/S1", data.Data.x, data.Data.y, data.Data.z, data.Data.az, data.Data.el, data.Data.roll, PollingData.Diameter, "", ""));//*^/A1/S1
                    PollingData.SegmentCounter++;
                }
                else
                    // Here we are interested in rotation (= orientation of the stylus).
                    if (distance > 50 & Math.Abs(PreviousRotation - actualRotation) > 60)
                    {
                        // A move over 50 together with a roll change over 60 since the last stored
                        // sample stops polling, sends a device command, sets PointerOn and starts
                        // continuous mode, in that order, through separate ExecuteAction calls. No
                        // row is added, and PreviousPosition and PreviousRotation keep their old
                        // values.
                        ExecuteAction(() =>
                        {
                            //desactiv polling
                            FtDevice.StopStylusPolling();
                        });

                        ExecuteAction(() =>
                        {
                            FtDevice.GenericFTCommand("e1,0<>", true);
                        });
                        //pointer will be on
                        PointerOn = true;

                        ExecuteAction(() =>
                        {
                            FtDevice.StartContinuous(false);
                        });


                        // The StylusForm shown with Show is disposed as soon as its using block
                        // ends; the second instance is shown modally and blocks this handler until
                        // it closes.
                        using (var pearlSizeForm = new StylusForm())
                        {
                            pearlSizeForm.Show(this);

                        }
                        using (var pearlSizeForm = new StylusForm())
                        {
                            pearlSizeForm.ShowDialog(this);

                        }





                    }
                    else
                    {
                        // For every axispoint (equal: for every well detected line),
                        // we just add the current data on stylus to the dataset.
                        AddRows(dataGridView2, ds2.Tables[0], () => ds2.Tables[0].Rows.Add(maxLayer + 1, "/S" + Convert.ToString(PollingData.SegmentCounter), data.Data.x, data.Data.y, data.Data.z, data.Data.az, data.Data.el, data.Data.roll, PollingData.Diameter, "", ""));
                        // Here we save the previous position.
                        // The rotation represents the orientation of the sensor in space. (data.Data).
                        PreviousPosition = actualPosition;
                        PreviousRotation = actualRotation;

                        // The counter numbers the next "/S" row and stays above 1, so later
                        // samples never take the axis-start branch until something resets it.
                        PollingData.SegmentCounter++;
                                    
                    }
                // Full redraw with no diameter or year limit, using the current selection list.
                RedrawCylinders(0, SelectedIDsList.IDlist, 0);
                dataGridView2.Update();

                


            }
            else
            {
                // Samples that are invalid, or that arrive while the device is not polling, only
                // add a line to the log.
                textBoxLog.AppendText(@"Data error");
                textBoxLog.AppendText(Environment.NewLine);
            }

        }

        
        /// <summary>
        /// Handles continuous-mode samples. Without PointerOn it records points spaced within a
        /// distance window into ds and the viewport; with PointerOn it turns stylus motion into
        /// cursor movement and clicks.
        /// </summary>
        public void ProcessContinuosData(StylusData data)
        {
            Point3D actualPosition = new Point3D(data.Data.x, data.Data.y, data.Data.z);

            if (PointerOn == false)
            {
                


                // Distance from the last accepted position; small moves are not stored, and
                // PreviousPosition is not updated for them, so they accumulate until they cross
                // MinPointDistance.
                double distance = Point3D.Distance(PreviousPosition, actualPosition);
                groupBoxContinuosMode.BackColor = Color.Red;

                if (Stopky.IsRunning != true) // After this line, the indication function of the sensor is started.
                {
                    Stopky.Start();
                    simpleSound.PlayLooping();
                    timer2.Enabled = true;
                    timer2.Start();
                }

                // Restarting after 100 ms keeps the stopwatch running, so the looping sound and
                // timer2 are started only once.
                if (Stopky.ElapsedMilliseconds > 100)
                {
                    Stopky.Restart();
                }
                // A sample is stored only when the distance is above MinPointDistance and below
                // 15. For example, with the last point at (0,0,0), a sample at (20,0,0) is a jump
                // and is not stored, and a following sample at (22,0,0), 2 away, is stored if 2
                // exceeds the setting. A distance of exactly 15 matches neither branch.
                if (distance > Properties.Settings.Default.MinPointDistance && distance < 15)
                {
                    PreviousPosition = actualPosition;
                    var joint = new Joint(data.Data.x, data.Data.y, data.Data.z, 0.5, 1);
                    DataRow dr = ds.Tables[0].NewRow();
                    dr[0] = Counter;
                    dr[1] = PointsLayer;
                    dr[2] = data.Data.x;
                    dr[3] = data.Data.y;
                    dr[4] = data.Data.z;
                    dr[5] = data.Data.az;
                    dr[6] = data.Data.el;
                    dr[7] = data.Data.roll;
                    Counter++;
                    // The row is filled before AddRows so that all eight columns are set together;
                    // Counter supplies the Id and PointsLayer the layer.
                    AddRows(dataGridView1, ds.Tables[0], () => ds.Tables[0].Rows.Add(dr));
                    dataGridView1.Refresh();
                    singleViewportLayout1.Entities.Add(joint, 1);
                    singleViewportLayout1.Invalidate();
                }
                else if (distance > 15)
                {
                    // A jump of more than 15 starts a new layer, and the jumped-to position
                    // becomes the reference without being stored.
                    PreviousPosition = actualPosition;
                    PointsLayer++;
                }
            }
            else
            {
                Stopky.Start();
                
                // Stylus X and Z changes are scaled by 20 and rounded into pixels. A drop of 0.5
                // in X moves the cursor 10 px right, and a rise of 0.3 in Z moves it 6 px down.
                int move1 = (int)Math.Round(20* (PreviousPosition.X - actualPosition.X));
                int move2 = (int)Math.Round(20 * (-PreviousPosition.Z + actualPosition.Z));
                
                toolStripStatusLabel1.Text = "mov1: " + Convert.ToString(move1) +
                    ", mov2: " + Convert.ToString(move2);

                Cursor.Position = new Point(Cursor.Position.X + move1,
                    Cursor.Position.Y + move2);

                // A click is sent only when the raw record ends in "1" and more than 200 ms have
                // passed since the last click, so a held button does not repeat on every sample.
                if(data.RawData.EndsWith("1") && Stopky.ElapsedMilliseconds > 200)
                {
                    Stopky.Restart();
                    uint x = (uint)Cursor.Position.X;
                    uint y = (uint)Cursor.Position.Y;
                    mouse_event(6, x, y, 0, 0);
                }


                // Each pointer sample becomes the reference for the next move, so the cursor
                // follows relative motion.
                PreviousPosition = actualPosition;

            }
        }
        /// <summary>
        /// When a background Delaunay triangulation finishes, its mesh is added without edges and
        /// the view is set to Top and zoomed to fit; other kinds of work unit are ignored.
        /// </summary>
        public void viewport1_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            if (e.WorkUnit is Delaunay)
            {
                
                
                Delaunay computation = (Delaunay)e.WorkUnit;
                var meshTri = computation.Result;
                meshTri.EdgeStyle = meshEdgeStyleType.None;
                singleViewportLayout1.Entities.Add(meshTri);

                singleViewportLayout1.SetView(viewType.Top);
                singleViewportLayout1.ZoomFit();

                singleViewportLayout1.Invalidate();
            }
        }

        /// <summary>
        /// Wires the device events to the handlers above, creates the viewport layers and the ds
        /// table, and resets PollingData. It must run before any sample is processed.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Exceptions from the device's thread are only logged.
            FtDevice.ThreadError += ex =>
                LogFormat("ThreadError: {0}", ex);

            FtDevice.ContinuousDataReceived += data =>
            {
                ProcessContinuosData(data);
            };
            // This is the main data receiving channel.
            // Data from stylus are read through events.
            FtDevice.StylusDataReceived += data =>
            {
                FtDeviceStylusDataReceivedSynchronized(data);
            };
            // The device control state is updated before any sample is handled.
            UpdateDeviceControlState();

                //Layers for separating the Eyeshot contents.
            singleViewportLayout1.Layers.Add("Joints", Color.Brown, Material.Silver.ToString());
                    singleViewportLayout1.Layers.Add("Pointer", Color.Silver, Material.Silver.ToString());
                    singleViewportLayout1.Layers.Add("Cylinders", Color.BurlyWood, Material.StainlessSteel.ToString());


            // Sets the default diameter for new axis rows, and a SegmentCounter of 1 so that the
            // first polled sample starts an axis.
            PollingData.Diameter = 2;
            PollingData.SegmentCounter = 1;

            ds.Clear();

            DataTable dt = new DataTable();
            

            // Column order must match the indexes written in ProcessContinuosData (0 Id to 7 roll)
            // and read in RedrawPoints.
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("layer", typeof(int));
            dt.Columns.Add("X", typeof(double));
            dt.Columns.Add("Y", typeof(double));
            dt.Columns.Add("Z", typeof(double));
            dt.Columns.Add("az", typeof(double));
            dt.Columns.Add("el", typeof(double));
            dt.Columns.Add("roll", typeof(double));

            ds.Tables.Add(dt);
            dataGridView1.DataSource = ds.Tables[0];
            dataGridView1.Columns[0].Width = 40;
            dataGridView1.Columns[1].Width = 50;
            dataGridView1.Columns[2].Width = 90;
            dataGridView1.Columns[3].Width = 90;
            dataGridView1.Columns[4].Width = 90;


            // Adds a "Wood" material from the project resources to the viewport, with its own
            // shininess and Poisson values.
            singleViewportLayout1.Materials.Add("Wood", Properties.Resources.wood);
            singleViewportLayout1.Materials["Wood"].Shininess = 1.0f;
            singleViewportLayout1.Materials["Wood"].Poisson = 0.4;
                
        }

        private void InsertPointRow(StylusData data)
        {
        }

            
    }
}

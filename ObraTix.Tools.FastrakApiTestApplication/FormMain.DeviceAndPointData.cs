/*
 * Drives a Fastrak tracker from a WinForms test form. Buttons and menu items send configuration
 * and query commands through FtDevice, mostly inside ExecuteAction, which shows a wait cursor,
 * logs FtApiException and then resets the buttons from the connection and polling state. During
 * continuous capture, timer1 reads one position and orientation sample per tick, adds a row to the
 * first table of ds shown in dataGridView1, and adds a dot to the Eyeshot viewport. If the stylus
 * stays almost still more than 5 s after start, timer1 switches to stylus polling. Point tables
 * are saved to and loaded from XML, and selection is mirrored between grids and viewport through
 * SegmentData ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using ObraTix.Polhemus.Fastrak;
using ObraTix.Tools.FastrakApiTestApplication.Properties;
using log4net;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;

namespace ObraTix.Tools.FastrakApiTestApplication {
    public partial class FormMain : Form {

        /// <summary>
        /// Runs a device action on the UI thread with a wait cursor. Only FtApiException is caught:
        /// it goes to the log4net logger and to the on-screen log, and any other exception still
        /// reaches the caller after finally has run. The finally block restores the cursor and
        /// recomputes every button state however the action ends, so the controls match the device
        /// even after a failed command.
        /// </summary>
        public void ExecuteAction(Action action) {
            Cursor.Current = Cursors.WaitCursor;

            try {
                // Repaints the form before the action, which may block, so pending changes show
                // while the wait cursor is up.
                Update();

                action();
            }
            catch (FtApiException ex) {
                log.Error("ExecuteAction", ex);
                LogFormat("{0}: {1}", ex.GetType().Name, ex.Message);
            }
            finally {
                Cursor.Current = Cursors.Default;

                UpdateDeviceControlState();
                // This second repaint shows the enabled states and labels just set by
                // UpdateDeviceControlState.
                Update();
            }
        }

        /// <summary>
        /// Sets the connection and mode buttons from FtDevice queries and refreshes the segment
        /// label and diameter box from PollingData. It runs at the end of every ExecuteAction and
        /// after continuous capture stops.
        /// </summary>
        private void UpdateDeviceControlState() {
            FtApi.ConnectionResult connectionResult = FtDevice.IsConnected();
            // Only FT_NO_CONNECTION counts as disconnected. Every other result enables the
            // connected-only controls.
            bool isConnected = connectionResult != FtApi.ConnectionResult.FT_NO_CONNECTION;

            toolStripStatusLabelConnection.Text = string.Format("Connection state: {0}", connectionResult);
            buttonOpenUSB.Enabled = !isConnected;
            buttonOpenSerial.Enabled = !isConnected;
            buttonClose.Enabled = isConnected;
            button1.Enabled = isConnected;
            // A start button is enabled only when connected and in no polling mode, and a stop
            // button only when connected and in that button's own mode. For example, connected and
            // in stylus polling gives both start buttons off, stylus stop on and continuous stop
            // off.
            buttonContinuousModeStart.Enabled = (!FtDevice.IsInAnyPollingMode()) ? isConnected : false ;
            buttonContinuousModeStop.Enabled = (!FtDevice.IsInContinuousMode()) ? false : isConnected;
            buttonStylusPollingModeStart.Enabled = (!FtDevice.IsInAnyPollingMode()) ? isConnected : false;
            buttonStylusPollingModeStop.Enabled = (!FtDevice.IsInStylusPollingMode()) ? false : isConnected;
            segmentLabel.Text = "S" + Convert.ToString(PollingData.SegmentCounter);
            buttonContinuousStylus.Enabled = (isConnected);
            // The diameter must lie within the control's Minimum and Maximum, as
            // NumericUpDown.Value throws ArgumentOutOfRangeException otherwise.
            numericUpDown1.Value = Convert.ToDecimal(PollingData.Diameter);
        }

        /// <summary>
        /// Every log line goes to log4net at Debug level and to the text box; LogFormat and
        /// LogBinaryData both end here.
        /// </summary>
        public void Log(string text) {
            log.Debug(text);
            textBoxLog.AppendText(text + Environment.NewLine);
        }

        public void LogBinaryData(byte[] data) {
            // The bytes are decoded as ASCII, so any byte above 127 appears as '?' in the log.
            LogFormat("Raw binary: {0}", Encoding.ASCII.GetString(data));
        }

        /// <summary>
        /// Uses string.Format rules, so a format string whose placeholders don't match the
        /// arguments throws FormatException.
        /// </summary>
        public void LogFormat(string format, params object[] args) {
            Log(string.Format(format, args));
        }

        private void buttonContinuousModeStart_Click(object sender, EventArgs e) {
            // No device command is sent here. timer1 does the polling, and points from this run
            // get a new layer value. Stopky times the run for the switch to stylus polling.
            PointsLayer++;
            // Restart sets the elapsed time back to zero, so the 5000 ms check in timer1_Tick
            // counts from this press.
            Stopky.Restart();
            timer1.Enabled = true;
            buttonContinuousModeStart.Enabled = false;
            buttonContinuousModeStop.Enabled = true;                
        }

        /// <summary>
        /// Stops both timers, the sound and the stopwatch first. StopContinuous is sent only when
        /// the device reports continuous mode, because timer1 capture does not switch the device
        /// into it; button1 does, through StartContinuous.
        /// </summary>
        private void buttonContinuousModeStop_Click(object sender, EventArgs e) {            
            timer1.Enabled = false;
            timer2.Enabled = false;
            simpleSound.Stop();
            Stopky.Stop();
            
            buttonContinuousModeStart.Enabled = true;
            buttonContinuousModeStop.Enabled = false;
            buttonContinuousStylus.Enabled = true;
            if (FtDevice.IsInContinuousMode()) {
            ExecuteAction(() => FtDevice.StopContinuous());            
            }
            // Called directly as well, because ExecuteAction only ran when the device was in
            // continuous mode.
            UpdateDeviceControlState();
        }

        /// <summary>
        /// CreateCylinderTable always adds a table and then works on Tables[0], so it runs only
        /// while ds2 has no table yet; a second start keeps the existing table and its rows.
        /// </summary>
        private void buttonStylusPollingModeStart_Click(object sender, EventArgs e) {
            ExecuteAction(() => FtDevice.StartStylusPolling());            
            if (ds2.Tables.Count == 0)
                CreateCylinderTable();
        }

        /// <summary>
        /// Builds the cylinder table, binds dataGridView2 to it and shows its tab. Stylus polling
        /// and the cylinder imports call it while there is no table.
        /// </summary>
        private void CreateCylinderTable()
        {
            // Columns 5 to 7 (az, el, roll) are hidden in the grid below by index, so inserting or
            // reordering columns here shifts which ones are hidden.
            ds2.Tables.Add();
            ds2.Tables[0].Columns.Add("id", typeof(uint));
            ds2.Tables[0].Columns.Add("Topo", typeof(string));
            ds2.Tables[0].Columns.Add("X", typeof(double));
            ds2.Tables[0].Columns.Add("Y", typeof(double));
            ds2.Tables[0].Columns.Add("Z", typeof(double));
            ds2.Tables[0].Columns.Add("az", typeof(double));
            ds2.Tables[0].Columns.Add("el", typeof(double));
            ds2.Tables[0].Columns.Add("roll", typeof(double));
            ds2.Tables[0].Columns.Add("diameter", typeof(double));
            ds2.Tables[0].Columns.Add("code1", typeof(string));
            ds2.Tables[0].Columns.Add("code2", typeof(string));               

            // bindingSource1 is also the source of dataGridView1 after an XML import; once bound
            // here, every bindingSource1.Find searches this cylinder table until it is rebound.
            bindingSource1.DataSource = ds2.Tables[0];
            dataGridView2.DataSource = bindingSource1;
            dataGridView2.Columns[5].Visible = false;
            dataGridView2.Columns[6].Visible = false;
            dataGridView2.Columns[7].Visible = false;
           

            // Widths are set by index: id gets 30, and Topo, X, Y and Z get 90 each.
            dataGridView2.Columns[0].Width = 30;
            dataGridView2.Columns[1].Width = 90;
            dataGridView2.Columns[2].Width = 90;
            dataGridView2.Columns[3].Width = 90;
            dataGridView2.Columns[4].Width = 90;

            dataGridView2.Update();

            // Switches the tab control to its second page so the new table is in view.
            tabControl1.SelectedIndex = 1;
        }

        /// <summary>
        /// Adds rows to a grid's table. When the first rows reach the empty bound table, Mono's
        /// grid moves its current cell onto the new-row line before the rows are in, and so starts
        /// a row of its own; the new-row line is left out while they arrive.
        /// </summary>
        private void AddRows(DataGridView grid, DataTable table, Action add)
        {
            // Example: with 0 rows the new-row line is off during add and back on afterwards; with
            // 5 rows it stays on throughout.
            grid.AllowUserToAddRows = table.Rows.Count > 0;
            add();
            grid.AllowUserToAddRows = true;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
            // Dialogs are also run through ExecuteAction, so button states are refreshed when the
            // dialog closes.
            ExecuteAction(delegate {
                // about dialog
                using (AboutBox form = new AboutBox()) {
                    form.ShowDialog(this);
                }
            });
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                // options dialog
                using (FormOptions form = new FormOptions()) {
                    form.ShowDialog(this);
                }
            });
        }

        private void buttonOpenUSB_Click(object sender, EventArgs e) {
            ExecuteAction(() => FtDevice.OpenUSBConnection());
        }

        private void buttonOpenSerial_Click(object sender, EventArgs e) {
            // Port number and baud rate are read from the saved application settings each time the
            // button is pressed.
            ExecuteAction(() => FtDevice.OpenSerialConnection(Settings.Default.ComPortNumber, Settings.Default.ComPortBaudrate));
        }

        private void buttonClose_Click(object sender, EventArgs e) {
            ExecuteAction(() => FtDevice.CloseConnection());
        }

       

        private void buttonStylusPollingModeStop_Click(object sender, EventArgs e) {
            ExecuteAction(() => FtDevice.StopStylusPolling());
        }

        private void buttonGetActiveSta_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetActiveSta: {0}", FtDevice.GetActiveSta());
            });
        }

        private void buttonGetStatus_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetStatus: {0}", FtDevice.GetStatus());
            });
        }

        private void buttonGetSourceRotation_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetSourceRotation: {0}", FtDevice.GetSourceRotation());
            });
        }

        private void buttonGetBoresight_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                // STATION_ALL asks for the angles of every station in one call.
                LogFormat("GetBoresightRefAngles: {0}", FtDevice.GetBoresightRefAngles(FtApi.Station.STATION_ALL));
            });
        }

        private void buttonGetPnoAsc_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetPnoAsc: {0}", FtDevice.GetPnoAsc(FtApi.Station.STATION_ALL));
            });
        }

        private void buttonGetPno_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                // Only the first entry of pnoInfo is logged, even if more stations report data.
                LogFormat("GetPno: {0}", FtDevice.GetPno().pnoInfo[0]);
            });
        }

        private void buttonSetFormatAscii_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                // The format value is logged before it is sent, so a failing SetFormat still
                // leaves the requested value in the log.
                FtApi.OutputFormat format = FtApi.OutputFormat.FT_ASCII;
                LogFormat("SetFormat = {0}", format);
                FtDevice.SetFormat(format);
            });
        }

        private void buttonSetFormatBinary_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.OutputFormat format = FtApi.OutputFormat.FT_BINARY;
                LogFormat("SetFormat = {0}", format);
                FtDevice.SetFormat(format);
            });
        }


        private void buttonSetUnits_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.Unit units = FtApi.Unit.FT_METRIC;
                LogFormat("SetUnits = {0}", units);
                FtDevice.SetUnits(units);
            });
        }

        private void buttonSetSourceRotation_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                var sourceRotation = new FtApi.FT_EULER_STRUCT();
                // Fixed test angles; no user input reaches this command.
                sourceRotation.az = 1.22f;
                sourceRotation.el = 2.34f;
                sourceRotation.roll = 16.77f;

                LogFormat("SetSourceRotation = {0}", sourceRotation);
                FtDevice.SetSourceRotation(sourceRotation);
            });
        }

        private void buttonSetBoresight_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                var boresight = new FtApi.FT_EULER_STRUCT();
                boresight.az = 45.0f;
                boresight.el = 45.0f;
                boresight.roll = 45.0f;

                LogFormat("SetBoresight = {0}", boresight);
                FtDevice.SetBoresight(true, FtApi.Station.STATION_ALL, boresight);
            });
        }

        private void buttonSetOutputFormat_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.FT_OUTPUTDESC_STRUCT outDesc = new FtApi.FT_OUTPUTDESC_STRUCT();
                outDesc.bmStations = FtApi.Station.STATION_ALL;
                outDesc.bBinary = false;
                outDesc.bMetric = true;
                outDesc.outputFlags = FtApi.OutputFlags.ODS_AER | FtApi.OutputFlags.ODS_XYZ;

                // Only the returned descriptor's flags, binary and metric fields are printed, not
                // its station mask.
                FtApi.FT_OUTPUTDESC_STRUCT actualOutputFormat =  FtDevice.SetOutputFormat(outDesc);
                LogFormat("SetOutputFormat Old OutputFlags: {0}, Binary: {1}, Metric: {2}", actualOutputFormat.outputFlags, actualOutputFormat.bBinary, actualOutputFormat.bMetric);
            });
        }

        private void buttonGenericCommand_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                // Sends the raw command text "O1" and logs the device's reply verbatim between
                // quotes.
                string text = FtDevice.GenericFTCommand("O1", true);
                LogFormat("Generic command '{0}' response: '{1}'", "O1", text);
            });
        }
        /// <summary>
        /// The menu handlers from here on repeat the button handlers with the same fixed values, so
        /// changing a value means changing it in both places.
        /// </summary>
        private void aSCIIToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.OutputFormat format = FtApi.OutputFormat.FT_ASCII;
                LogFormat("SetFormat = {0}", format);
                FtDevice.SetFormat(format);
            });
        }

        private void bINARYToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.OutputFormat format = FtApi.OutputFormat.FT_BINARY;
                LogFormat("SetFormat = {0}", format);
                FtDevice.SetFormat(format);
            });
        }

        private void rotationToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                var sourceRotation = new FtApi.FT_EULER_STRUCT();
                sourceRotation.az = 1.22f;
                sourceRotation.el = 2.34f;
                sourceRotation.roll = 16.77f;

                LogFormat("SetSourceRotation = {0}", sourceRotation);
                FtDevice.SetSourceRotation(sourceRotation);
            });
        }

        private void boresightToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                var boresight = new FtApi.FT_EULER_STRUCT();
                boresight.az = 45.0f;
                boresight.el = 45.0f;
                boresight.roll = 45.0f;

                LogFormat("SetBoresight = {0}", boresight);
                FtDevice.SetBoresight(true, FtApi.Station.STATION_ALL, boresight);
            });
        }

        private void mETRICToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.Unit units = FtApi.Unit.FT_METRIC;
                LogFormat("SetUnits = {0}", units);
                FtDevice.SetUnits(units);
            });
        }

        private void outFormatToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                FtApi.FT_OUTPUTDESC_STRUCT outDesc = new FtApi.FT_OUTPUTDESC_STRUCT();
                outDesc.bmStations = FtApi.Station.STATION_ALL;
                outDesc.bBinary = false;
                outDesc.bMetric = true;
                outDesc.outputFlags = FtApi.OutputFlags.ODS_AER | FtApi.OutputFlags.ODS_XYZ;

                FtApi.FT_OUTPUTDESC_STRUCT actualOutputFormat =  FtDevice.SetOutputFormat(outDesc);
                LogFormat("SetOutputFormat Old OutputFlags: {0}, Binary: {1}, Metric: {2}", actualOutputFormat.outputFlags, actualOutputFormat.bBinary, actualOutputFormat.bMetric);
            });
        }

        private void activeStationToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetActiveSta: {0}", FtDevice.GetActiveSta());
            });
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetStatus: {0}", FtDevice.GetStatus());
            });
        }

        private void rotationToolStripMenuItem1_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetSourceRotation: {0}", FtDevice.GetSourceRotation());
            });
        }

        private void boresightToolStripMenuItem1_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetBoresightRefAngles: {0}", FtDevice.GetBoresightRefAngles(FtApi.Station.STATION_ALL));
            });
        }

        private void pnoAscToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetPnoAsc: {0}", FtDevice.GetPnoAsc(FtApi.Station.STATION_ALL));
            });
        }

        private void fTCmdToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                string text = FtDevice.GenericFTCommand("O1", true);
                LogFormat("Generic command '{0}' response: '{1}'", "O1", text);
            });
        }

        private void pnoToolStripMenuItem_Click(object sender, EventArgs e) {
            ExecuteAction(delegate {
                LogFormat("GetPno: {0}", FtDevice.GetPno().pnoInfo[0]);
            });
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // One sample per tick, taken from the first entry of pnoInfo. This call is not wrapped
            // in ExecuteAction, so its exceptions are not logged by it.
            FtApi.FT_PNO_DATA_STRUCT p= FtDevice.GetPno().pnoInfo[0];

           Point3D DotPosition = new Point3D(p.x, p.y, p.z);
           // The dot for this sample; it is added to viewport layer 1 below without EntityData, so
           // the SegmentData-based selection sync never matches it.
           Joint DotJoint = new Joint(p.x, p.y, p.z, 0.5, 1);

         
     
            // PreviousPosition holds the previous tick's sample, so Distance is the movement
            // between two ticks; the first tick compares against whatever PreviousPosition held
            // before.
            double Distance = Point3D.Distance(PreviousPosition, DotPosition);

            PreviousPosition = DotPosition;

            // Both conditions must hold. Example: a movement of 0.05 at 6200 ms switches to stylus
            // polling, while the same movement at 3000 ms keeps capturing.
            if (Distance < 0.1 && Stopky.ElapsedMilliseconds>5000)
            {
                // Started as by its Start button, which also builds the axis table the samples go to.
                buttonStylusPollingModeStart_Click(sender, e);
                buttonContinuousModeStop.Enabled = true;
                buttonContinuousModeStart.Enabled = true;

                    // timer1 stops, but this tick's sample is still stored below, with the layer
                    // value just incremented.
                    timer1.Enabled = false;
                    Stopky.Stop();
                    PointsLayer++;
           }
           

            // Columns are filled by index: 0 id, 1 layer, 2 to 4 X, Y, Z and 5 to 7 az, el, roll,
            // matching the layout openXmlToolStripMenuItem_Click builds.
            DataRow dataRow = ds.Tables[0].NewRow();
            dataRow[0] = Counter;
            dataRow[1] = PointsLayer;
            dataRow[2] = p.x;
            dataRow[3] = p.y;
            dataRow[4] = p.z;
            dataRow[5] = p.az;
            dataRow[6] = p.el;
            dataRow[7] = p.roll;
            // Counter gives each row a running id; it is not reset here, so ids keep rising across
            // capture runs.
            Counter++;
            AddRows(dataGridView1, ds.Tables[0], () => ds.Tables[0].Rows.Add(dataRow));
            // Refresh repaints the grid at once, showing the new row every tick.
            dataGridView1.Refresh();
            
            // Invalidate only schedules the viewport redraw; the Joint is already in the entity
            // list.
            singleViewportLayout1.Entities.Add(DotJoint, 1);

            singleViewportLayout1.Invalidate();           

        }

        /// <summary>
        /// timer2 resets the group box colour on each tick and, once Stopky passes 500 ms, stops
        /// the sound and the stopwatch. It shares Stopky with continuous capture, so both timers
        /// read the same elapsed time.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            groupBoxContinuosMode.BackColor = Control.DefaultBackColor;
            if (Stopky.ElapsedMilliseconds > 500){                
                simpleSound.Stop();
                Stopky.Stop(); 
            }

        }

        /// <summary>
        /// Toggles pointer display on viewport layer 2. Turning it on sends a raw command and then
        /// starts continuous mode, each in its own ExecuteAction, so a failure of the first is
        /// logged and the second still runs. ShowDialog then blocks until the stylus dialog closes.
        /// Turning it off only hides the layer and changes the text; no stop command is sent to the
        /// device.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (PointerOn == false){
                singleViewportLayout1.Layers[2].Visible = true;
                ExecuteAction(() => FtDevice.GenericFTCommand("e1,0<>", true));
                ExecuteAction(() => FtDevice.StartContinuous(false));
                using (StylusForm form = new StylusForm()) {
                    form.Show(this);
                }
                PointerOn = true;
                button1.Text = "Hide Pointer";
                using (StylusForm form = new StylusForm())
                {
                    form.ShowDialog(this);
                }                          
            }
            else
            {                
                singleViewportLayout1.Layers[2].Visible = false;
                PointerOn = false;
                button1.Text = "Show Pointer";
            }
            
            

        }

        private void saveDataToXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // WriteXml writes only the first table of ds with its rows; this is the file
                // layout the open handler reads back.
                ds.Tables[0].WriteXml(saveFileDialog1.FileName.ToString());
            }
        }

        private void openXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Marks points as the active data, so viewport selection is mirrored into
            // dataGridView1 and not into the cylinder grid.
            WorkingWithPoints = true;
            WorkingWithCylinder = false;
            WorkingWithObjects = false;

            DataSet dsImport = new DataSet();             
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                // The grid lets go of the old table, and of a cell being edited in it, so that it
                // takes the columns of the new table when it is bound below.
                dataGridView1.DataSource = null;
                // Clear removes the rows of every table; the loop then removes the tables
                // themselves so the layout can be rebuilt from scratch.
                ds.Clear();
                while (ds.Tables.Count > 0) {
                    DataTable dt = ds.Tables[0];
                    if (ds.Tables.CanRemove(dt)) {
                        ds.Tables.Remove(dt);
                    } else {
                        MessageBox.Show("Cannot remove tables from Dataset");
                    }
                }
                // Builds the fixed eight-column point layout before the file is read; imported
                // values are then converted to these column types.
                ds.Tables.Add();
                ds.Tables[0].Columns.Add("id", typeof(int));
                ds.Tables[0].Columns.Add("layer", typeof(int));
                ds.Tables[0].Columns.Add("X", typeof(double));
                ds.Tables[0].Columns.Add("Y", typeof(double));
                ds.Tables[0].Columns.Add("Z", typeof(double));
                ds.Tables[0].Columns.Add("az", typeof(double));
                ds.Tables[0].Columns.Add("el", typeof(double));
                ds.Tables[0].Columns.Add("roll", typeof(double));

                // ReadXml infers the schema from the file, which must yield at least one table, as
                // Tables[0] is read below.
                dsImport.ReadXml(openFileDialog1.FileName);
                // Columns beyond the first eight are added by position under their imported names,
                // as string columns. Example: a file with 10 columns adds its columns 8 and 9.
                if (dsImport.Tables[0].Columns.Count > ds.Tables[0].Columns.Count)
                {
                    for (int i = ds.Tables[0].Columns.Count; i < dsImport.Tables[0].Columns.Count; i++)
                    {
                        ds.Tables[0].Columns.Add(dsImport.Tables[0].Columns[i].ColumnName);
                    }
                }

                foreach (DataRow dataRow in dsImport.Tables[0].Rows)
                {
                    // ImportRow copies values by column name, so only imported columns whose names
                    // match are filled; other cells stay null.
                    ds.Tables[0].ImportRow(dataRow);                                      
                }
                 
                bindingSource1.DataSource = ds.Tables[0];
                dataGridView1.DataSource = bindingSource1;
             
                dataGridView1.Columns[0].Width = 40;
                // id and layer are set to int in the grid as well, so they display and sort as
                // numbers.
                dataGridView1.Columns[0].ValueType = typeof(int);
                dataGridView1.Columns[1].Width = 40;
                dataGridView1.Columns[1].ValueType = typeof(int);
                dataGridView1.Columns[2].Width = 90;
                dataGridView1.Columns[3].Width = 90;
                dataGridView1.Columns[4].Width = 90;
                // Full-row selection is switched on only after binding;
                // dataGridView1_SelectionChanged reads SelectedRows, which this mode fills when
                // cells are clicked.
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

                dataGridView1.Update();                            
                RedrawPoints(0);  
                singleViewportLayout1.ActionMode = actionType.SelectByPick;
                singleViewportLayout1.ZoomFit();
                // The window title shows the full path of the loaded file.
                Form.ActiveForm.Text = openFileDialog1.FileName.ToString();
            }
        }
       
        /// <summary>
        /// Mirrors the grid selection into the viewport. Each selected row selects every Joint
        /// whose SegmentData id equals the row's first cell, so the cost is selected rows times
        /// entities.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectingFromGrid)
            {
                //Unselect all dots in drawing area
                singleViewportLayout1.Entities.ClearSelection();
            }
                       
            // The viewport is invalidated before the loop; the selection changes below are drawn
            // in that same pending repaint.
            singleViewportLayout1.Invalidate();

            //Select dots in drawing area by selection of rows in table
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                //The Joint of dot has SegmentData class as EntityData
                foreach (Entity ent in singleViewportLayout1.Entities)
                {
                    if (ent.GetType() == typeof(Joint) && ent.EntityData != null && ent.EntityData.GetType() == typeof(SegmentData))
                    {
                        //Search for dot and select it
                        SegmentData data = (SegmentData)ent.EntityData;
                        uint id = data.id;
                        // Convert.ToInt32 returns 0 for a null cell value, so a row with an empty
                        // id cell matches a dot with id 0.
                        if (id == Convert.ToInt32(row.Cells[0].Value))
                        {
                            ent.Selected = true;
                        }                 
                    }
                }
            }     
 
        }
        
        /// <summary>
        /// Mirrors the viewport selection into a grid. The points and cylinder blocks are
        /// independent, so both run if both flags are set.
        /// </summary>
        private void singleViewportLayout1_SelectionChanged(object sender, EventArgs e)
        {
            if (WorkingWithPoints)
            {
                List<uint> UniqueTags = new List<uint>();

                //Find selected dots in drawing area
                foreach (Entity ent in singleViewportLayout1.Entities)
                {
                    if (ent.Selected && ent.EntityData != null && ent.EntityData.GetType() == typeof(SegmentData))
                    {
                        SegmentData data = (SegmentData)ent.EntityData;
                        UniqueTags.Add(data.id);
                    }
                }

                //If Grid does not initiate selection -> Clear grid and go throughout new Grid
                if (SelectingFromGrid == false)
                {
                    dataGridView1.ClearSelection();
                }

                //Select appropriate grid rows
                int rowIndex = 0;

                // The first selected id becomes the current cell, so the grid scrolls to it.
                // Setting CurrentCell can itself change the selection, which is why the rows are
                // selected after this.
                if (UniqueTags.Count > 0)
                {
                    rowIndex = bindingSource1.Find("id", UniqueTags[0]);
                    if (rowIndex > -1)
                        dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[1];
                }

                // Skips row selection when the current table has no id column.
                if (ds.Tables[0].Columns["id"] != null)
                {
                    for (int i = 0; i < UniqueTags.Count; i++)
                    {
                        rowIndex = bindingSource1.Find("id", UniqueTags[i]);
                        if (rowIndex > -1)
                        {
                            // Select
                            dataGridView1.Rows[rowIndex].Selected = true;

                        }
                        else
                        {
                            // One message box appears for each selected id that has no row.
                            MessageBox.Show("Was not found.");
                        }
                    }
                }
            }

            if (WorkingWithCylinder)
            {
                //Seznam pro ulozeni id vybranych bodu
                List<uint> UniqueTags = new List<uint>();

                //Find selected dots in drawing area
                foreach (Entity ent in singleViewportLayout1.Entities)
                {
                    if (ent.Selected && ent.EntityData != null && ent.EntityData.GetType() == typeof(SegmentData))
                    {
                        SegmentData data = (SegmentData)ent.EntityData;
                        UniqueTags.Add(data.id);
                    }
                }

                //If Grid does not initiate selection -> Clear grid and go throughout new Grid
                if (SelectingFromGrid2 == false)
                {
                    dataGridView2.ClearSelection();
                }

                //Select appropriate grid rows
                int rowIndex = 0;

                // This lookup also goes through bindingSource1, so it searches whichever table
                // bindingSource1 was bound to last.
                if (UniqueTags.Count > 0)
                {
                    rowIndex = bindingSource1.Find("id", UniqueTags[0]);
                    if (rowIndex > -1)
                        dataGridView2.CurrentCell = dataGridView2.Rows[rowIndex].Cells[1];
                }

                if (ds2.Tables[0].Columns["id"] != null)
                {
                    for (int i = 0; i < UniqueTags.Count; i++)
                    {
                        rowIndex = bindingSource1.Find("id", UniqueTags[i]);
                        if (rowIndex > -1)
                        {
                            // Select
                            dataGridView2.Rows[rowIndex].Selected = true;

                        }
                        else
                        {
                            MessageBox.Show("Was not found.");
                        }
                    }
                }               
            }            
         
        }

        /// <summary>
        /// After the user deletes a row, AcceptChanges commits the deletion so the row leaves the
        /// table; the grid and the dots of LayerToShow are then redrawn from it.
        /// </summary>
        private void dataGridView1_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            ds.Tables[0].AcceptChanges();            
            dataGridView1.Refresh();
            RedrawPoints(LayerToShow);           
        }
    }
}

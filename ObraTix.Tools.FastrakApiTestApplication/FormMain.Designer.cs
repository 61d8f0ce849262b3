namespace ObraTix.Tools.FastrakApiTestApplication
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls of the main window and wires their events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panelControls = new System.Windows.Forms.Panel();
            this.flowLayoutPanelDevice = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxContinuosMode = new System.Windows.Forms.GroupBox();
            this.groupBoxStylusPolling = new System.Windows.Forms.GroupBox();
            this.segmentLabel = new System.Windows.Forms.Label();
            this.labelDiameter = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPagePoints = new System.Windows.Forms.TabPage();
            this.tabPageCylinders = new System.Windows.Forms.TabPage();
            this.tabPageDevice = new System.Windows.Forms.TabPage();
            this.tabPageTransform = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.panelCylinderFilter = new System.Windows.Forms.Panel();
            this.labelMinDiameter = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanelCommands = new System.Windows.Forms.FlowLayoutPanel();
            this.labelTranslate = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.labelRotate = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ObjectCheckbox = new System.Windows.Forms.CheckBox();
            this.labelRotateSelected = new System.Windows.Forms.Label();
            this.singleViewportLayout1 = new devDept.Eyeshot.SingleViewportLayout();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDataToXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appendPointsXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importPointsFromTxtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importTxtDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDisksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importPfdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importCylindersXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveModelFileOBJToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScreenShotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aSCIIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bINARYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mETRICToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boresightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activeStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.boresightToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnoAscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fTCmdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showOnlyThisLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlyThisLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findBestFitOfPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.organizeTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interpolateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculatePolarCoordinateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macroToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.countCameraAmountForPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cylindersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlySelectedRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yearsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.translateTo00ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mirrorZToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalBySelectedPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedPointsToNorthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMeshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMesh2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMesh3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meshSurfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.createLPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSoutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSolutionSmoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manyLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createSolveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processOneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateForAllCutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macroCutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allAssymetriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutNorthEastSouthWestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareModelWithPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareModelSingleThreadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareModelMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjustToPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjustToPointsFineAngleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjustToPointsTranslateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.calculateAboveDistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camerasToCylindersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.objectVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getMaxDisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectVisByPickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectByRectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.referenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOpenUSB = new System.Windows.Forms.Button();
            this.buttonOpenSerial = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button20 = new System.Windows.Forms.Button();
            this.buttonContinuousModeStart = new System.Windows.Forms.Button();
            this.buttonContinuousModeStop = new System.Windows.Forms.Button();
            this.buttonContinuousStylus = new System.Windows.Forms.Button();
            this.buttonStylusPollingModeStart = new System.Windows.Forms.Button();
            this.buttonStylusPollingModeStop = new System.Windows.Forms.Button();
            this.buttonGetActiveSta = new System.Windows.Forms.Button();
            this.buttonGetStatus = new System.Windows.Forms.Button();
            this.buttonGetSourceRotation = new System.Windows.Forms.Button();
            this.buttonGetBoresight = new System.Windows.Forms.Button();
            this.buttonGetPnoAsc = new System.Windows.Forms.Button();
            this.buttonGetPno = new System.Windows.Forms.Button();
            this.buttonSetFormatAscii = new System.Windows.Forms.Button();
            this.buttonSetFormatBinary = new System.Windows.Forms.Button();
            this.buttonSetUnits = new System.Windows.Forms.Button();
            this.buttonSetSourceRotation = new System.Windows.Forms.Button();
            this.buttonSetBoresight = new System.Windows.Forms.Button();
            this.buttonSetOutputFormat = new System.Windows.Forms.Button();
            this.buttonGenericCommand = new System.Windows.Forms.Button();
            this.button19 = new System.Windows.Forms.Button();
            this.button18 = new System.Windows.Forms.Button();
            this.button16 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.flowLayoutPanelDevice.SuspendLayout();
            this.groupBoxContinuosMode.SuspendLayout();
            this.groupBoxStylusPolling.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPagePoints.SuspendLayout();
            this.tabPageCylinders.SuspendLayout();
            this.tabPageDevice.SuspendLayout();
            this.tabPageTransform.SuspendLayout();
            this.panelCylinderFilter.SuspendLayout();
            this.flowLayoutPanelCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.deviceToolStripMenuItem,
                this.pointsToolStripMenuItem,
                this.cylindersToolStripMenuItem,
                this.meshToolStripMenuItem,
                this.cutsToolStripMenuItem,
                this.modelToolStripMenuItem,
                this.viewToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.openXmlToolStripMenuItem,
                this.saveDataToXmlToolStripMenuItem,
                this.appendPointsXmlToolStripMenuItem,
                this.importPointsFromTxtToolStripMenuItem,
                this.importTxtDiskToolStripMenuItem,
                this.openDisksToolStripMenuItem,
                this.toolStripSeparator1,
                this.importPfdToolStripMenuItem,
                this.importCylindersXmlToolStripMenuItem,
                this.toolStripSeparator2,
                this.importModelToolStripMenuItem,
                this.saveModelFileOBJToolStripMenuItem,
                this.saveScreenShotToolStripMenuItem,
                this.toolStripSeparator3,
                this.optionsToolStripMenuItem,
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openXmlToolStripMenuItem
            // 
            this.openXmlToolStripMenuItem.Name = "openXmlToolStripMenuItem";
            this.openXmlToolStripMenuItem.Text = "Open XML...";
            this.openXmlToolStripMenuItem.Click += new System.EventHandler(this.openXmlToolStripMenuItem_Click);
            // 
            // saveDataToXmlToolStripMenuItem
            // 
            this.saveDataToXmlToolStripMenuItem.Name = "saveDataToXmlToolStripMenuItem";
            this.saveDataToXmlToolStripMenuItem.Text = "Save data to XML...";
            this.saveDataToXmlToolStripMenuItem.Click += new System.EventHandler(this.saveDataToXmlToolStripMenuItem_Click);
            // 
            // appendPointsXmlToolStripMenuItem
            // 
            this.appendPointsXmlToolStripMenuItem.Name = "appendPointsXmlToolStripMenuItem";
            this.appendPointsXmlToolStripMenuItem.Text = "Append points XML...";
            this.appendPointsXmlToolStripMenuItem.Click += new System.EventHandler(this.appendPointsXmlToolStripMenuItem_Click);
            // 
            // importPointsFromTxtToolStripMenuItem
            // 
            this.importPointsFromTxtToolStripMenuItem.Name = "importPointsFromTxtToolStripMenuItem";
            this.importPointsFromTxtToolStripMenuItem.Text = "Import points from txt...";
            this.importPointsFromTxtToolStripMenuItem.Click += new System.EventHandler(this.importPointsFromTxtToolStripMenuItem_Click);
            // 
            // importTxtDiskToolStripMenuItem
            // 
            this.importTxtDiskToolStripMenuItem.Name = "importTxtDiskToolStripMenuItem";
            this.importTxtDiskToolStripMenuItem.Text = "Import txt disk...";
            this.importTxtDiskToolStripMenuItem.Click += new System.EventHandler(this.importTxtDiskToolStripMenuItem_Click);
            // 
            // openDisksToolStripMenuItem
            // 
            this.openDisksToolStripMenuItem.Name = "openDisksToolStripMenuItem";
            this.openDisksToolStripMenuItem.Text = "Open disks...";
            this.openDisksToolStripMenuItem.Click += new System.EventHandler(this.openDisksToolStripMenuItem_Click);
            // 
            // importPfdToolStripMenuItem
            // 
            this.importPfdToolStripMenuItem.Name = "importPfdToolStripMenuItem";
            this.importPfdToolStripMenuItem.Text = "Import PFD...";
            this.importPfdToolStripMenuItem.Click += new System.EventHandler(this.importPfdToolStripMenuItem_Click);
            // 
            // importCylindersXmlToolStripMenuItem
            // 
            this.importCylindersXmlToolStripMenuItem.Name = "importCylindersXmlToolStripMenuItem";
            this.importCylindersXmlToolStripMenuItem.Text = "Import cylinders XML...";
            this.importCylindersXmlToolStripMenuItem.Click += new System.EventHandler(this.importCylindersXmlToolStripMenuItem_Click);
            // 
            // importModelToolStripMenuItem
            // 
            this.importModelToolStripMenuItem.Name = "importModelToolStripMenuItem";
            this.importModelToolStripMenuItem.Text = "Import model...";
            this.importModelToolStripMenuItem.Click += new System.EventHandler(this.importModelToolStripMenuItem_Click);
            // 
            // saveModelFileOBJToolStripMenuItem
            // 
            this.saveModelFileOBJToolStripMenuItem.Name = "saveModelFileOBJToolStripMenuItem";
            this.saveModelFileOBJToolStripMenuItem.Text = "Save model file OBJ...";
            this.saveModelFileOBJToolStripMenuItem.Click += new System.EventHandler(this.saveModelFileOBJToolStripMenuItem_Click);
            // 
            // saveScreenShotToolStripMenuItem
            // 
            this.saveScreenShotToolStripMenuItem.Name = "saveScreenShotToolStripMenuItem";
            this.saveScreenShotToolStripMenuItem.Text = "Save screenshot...";
            this.saveScreenShotToolStripMenuItem.Click += new System.EventHandler(this.saveScreenShotToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.setToolStripMenuItem,
                this.getToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Text = "&Device";
            // 
            // setToolStripMenuItem
            // 
            this.setToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.aSCIIToolStripMenuItem,
                this.bINARYToolStripMenuItem,
                this.mETRICToolStripMenuItem,
                this.rotationToolStripMenuItem,
                this.boresightToolStripMenuItem,
                this.outFormatToolStripMenuItem});
            this.setToolStripMenuItem.Name = "setToolStripMenuItem";
            this.setToolStripMenuItem.Text = "Set";
            // 
            // aSCIIToolStripMenuItem
            // 
            this.aSCIIToolStripMenuItem.Name = "aSCIIToolStripMenuItem";
            this.aSCIIToolStripMenuItem.Text = "ASCII";
            this.aSCIIToolStripMenuItem.Click += new System.EventHandler(this.aSCIIToolStripMenuItem_Click);
            // 
            // bINARYToolStripMenuItem
            // 
            this.bINARYToolStripMenuItem.Name = "bINARYToolStripMenuItem";
            this.bINARYToolStripMenuItem.Text = "BINARY";
            this.bINARYToolStripMenuItem.Click += new System.EventHandler(this.bINARYToolStripMenuItem_Click);
            // 
            // mETRICToolStripMenuItem
            // 
            this.mETRICToolStripMenuItem.Name = "mETRICToolStripMenuItem";
            this.mETRICToolStripMenuItem.Text = "METRIC";
            this.mETRICToolStripMenuItem.Click += new System.EventHandler(this.mETRICToolStripMenuItem_Click);
            // 
            // rotationToolStripMenuItem
            // 
            this.rotationToolStripMenuItem.Name = "rotationToolStripMenuItem";
            this.rotationToolStripMenuItem.Text = "Rotation";
            this.rotationToolStripMenuItem.Click += new System.EventHandler(this.rotationToolStripMenuItem_Click);
            // 
            // boresightToolStripMenuItem
            // 
            this.boresightToolStripMenuItem.Name = "boresightToolStripMenuItem";
            this.boresightToolStripMenuItem.Text = "Boresight";
            this.boresightToolStripMenuItem.Click += new System.EventHandler(this.boresightToolStripMenuItem_Click);
            // 
            // outFormatToolStripMenuItem
            // 
            this.outFormatToolStripMenuItem.Name = "outFormatToolStripMenuItem";
            this.outFormatToolStripMenuItem.Text = "Out format";
            this.outFormatToolStripMenuItem.Click += new System.EventHandler(this.outFormatToolStripMenuItem_Click);
            // 
            // getToolStripMenuItem
            // 
            this.getToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.activeStationToolStripMenuItem,
                this.statusToolStripMenuItem,
                this.rotationToolStripMenuItem1,
                this.boresightToolStripMenuItem1,
                this.pnoAscToolStripMenuItem,
                this.pnoToolStripMenuItem,
                this.fTCmdToolStripMenuItem});
            this.getToolStripMenuItem.Name = "getToolStripMenuItem";
            this.getToolStripMenuItem.Text = "Get";
            // 
            // activeStationToolStripMenuItem
            // 
            this.activeStationToolStripMenuItem.Name = "activeStationToolStripMenuItem";
            this.activeStationToolStripMenuItem.Text = "Active station";
            this.activeStationToolStripMenuItem.Click += new System.EventHandler(this.activeStationToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Text = "Status";
            this.statusToolStripMenuItem.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // rotationToolStripMenuItem1
            // 
            this.rotationToolStripMenuItem1.Name = "rotationToolStripMenuItem1";
            this.rotationToolStripMenuItem1.Text = "Rotation";
            this.rotationToolStripMenuItem1.Click += new System.EventHandler(this.rotationToolStripMenuItem1_Click);
            // 
            // boresightToolStripMenuItem1
            // 
            this.boresightToolStripMenuItem1.Name = "boresightToolStripMenuItem1";
            this.boresightToolStripMenuItem1.Text = "Boresight";
            this.boresightToolStripMenuItem1.Click += new System.EventHandler(this.boresightToolStripMenuItem1_Click);
            // 
            // pnoAscToolStripMenuItem
            // 
            this.pnoAscToolStripMenuItem.Name = "pnoAscToolStripMenuItem";
            this.pnoAscToolStripMenuItem.Text = "PnoAsc";
            this.pnoAscToolStripMenuItem.Click += new System.EventHandler(this.pnoAscToolStripMenuItem_Click);
            // 
            // pnoToolStripMenuItem
            // 
            this.pnoToolStripMenuItem.Name = "pnoToolStripMenuItem";
            this.pnoToolStripMenuItem.Text = "Pno";
            this.pnoToolStripMenuItem.Click += new System.EventHandler(this.pnoToolStripMenuItem_Click);
            // 
            // fTCmdToolStripMenuItem
            // 
            this.fTCmdToolStripMenuItem.Name = "fTCmdToolStripMenuItem";
            this.fTCmdToolStripMenuItem.Text = "FT cmd";
            this.fTCmdToolStripMenuItem.Click += new System.EventHandler(this.fTCmdToolStripMenuItem_Click);
            // 
            // pointsToolStripMenuItem
            // 
            this.pointsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.showOnlyThisLayerToolStripMenuItem,
                this.findBestFitOfPointsToolStripMenuItem,
                this.organizeTableToolStripMenuItem,
                this.interpolateToolStripMenuItem,
                this.calculatePolarCoordinateToolStripMenuItem,
                this.macroToolStripMenuItem1,
                this.countCameraAmountForPointsToolStripMenuItem});
            this.pointsToolStripMenuItem.Name = "pointsToolStripMenuItem";
            this.pointsToolStripMenuItem.Text = "&Points";
            // 
            // showOnlyThisLayerToolStripMenuItem
            // 
            this.showOnlyThisLayerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.onlyThisLayerToolStripMenuItem,
                this.showAllLayersToolStripMenuItem});
            this.showOnlyThisLayerToolStripMenuItem.Name = "showOnlyThisLayerToolStripMenuItem";
            this.showOnlyThisLayerToolStripMenuItem.Text = "Show layers";
            this.showOnlyThisLayerToolStripMenuItem.Click += new System.EventHandler(this.showOnlyThisLayerToolStripMenuItem_Click);
            // 
            // onlyThisLayerToolStripMenuItem
            // 
            this.onlyThisLayerToolStripMenuItem.Name = "onlyThisLayerToolStripMenuItem";
            this.onlyThisLayerToolStripMenuItem.Text = "Only this layer";
            this.onlyThisLayerToolStripMenuItem.Click += new System.EventHandler(this.onlyThisLayerToolStripMenuItem_Click);
            // 
            // showAllLayersToolStripMenuItem
            // 
            this.showAllLayersToolStripMenuItem.Name = "showAllLayersToolStripMenuItem";
            this.showAllLayersToolStripMenuItem.Text = "Show all layers";
            this.showAllLayersToolStripMenuItem.Click += new System.EventHandler(this.showAllLayersToolStripMenuItem_Click);
            // 
            // findBestFitOfPointsToolStripMenuItem
            // 
            this.findBestFitOfPointsToolStripMenuItem.Name = "findBestFitOfPointsToolStripMenuItem";
            this.findBestFitOfPointsToolStripMenuItem.Text = "Find best fit of points";
            this.findBestFitOfPointsToolStripMenuItem.Click += new System.EventHandler(this.findBestFitOfPointsToolStripMenuItem_Click);
            // 
            // organizeTableToolStripMenuItem
            // 
            this.organizeTableToolStripMenuItem.Name = "organizeTableToolStripMenuItem";
            this.organizeTableToolStripMenuItem.Text = "Organize table";
            this.organizeTableToolStripMenuItem.Click += new System.EventHandler(this.organizeTableToolStripMenuItem_Click);
            // 
            // interpolateToolStripMenuItem
            // 
            this.interpolateToolStripMenuItem.Name = "interpolateToolStripMenuItem";
            this.interpolateToolStripMenuItem.Text = "Interpolate";
            this.interpolateToolStripMenuItem.Click += new System.EventHandler(this.interpolateToolStripMenuItem_Click);
            // 
            // calculatePolarCoordinateToolStripMenuItem
            // 
            this.calculatePolarCoordinateToolStripMenuItem.Name = "calculatePolarCoordinateToolStripMenuItem";
            this.calculatePolarCoordinateToolStripMenuItem.Text = "Calculate polar coordinate";
            this.calculatePolarCoordinateToolStripMenuItem.Click += new System.EventHandler(this.calculatePolarCoordinateToolStripMenuItem_Click);
            // 
            // macroToolStripMenuItem1
            // 
            this.macroToolStripMenuItem1.Name = "macroToolStripMenuItem1";
            this.macroToolStripMenuItem1.Text = "Macro (polar coordinates)";
            this.macroToolStripMenuItem1.Click += new System.EventHandler(this.macroToolStripMenuItem1_Click);
            // 
            // countCameraAmountForPointsToolStripMenuItem
            // 
            this.countCameraAmountForPointsToolStripMenuItem.Name = "countCameraAmountForPointsToolStripMenuItem";
            this.countCameraAmountForPointsToolStripMenuItem.Text = "Count camera amount for points";
            this.countCameraAmountForPointsToolStripMenuItem.Click += new System.EventHandler(this.countCameraAmountForPointsToolStripMenuItem_Click);
            // 
            // cylindersToolStripMenuItem
            // 
            this.cylindersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.onlySelectedRecordsToolStripMenuItem,
                this.allPointsToolStripMenuItem,
                this.yearsToolStripMenuItem,
                this.removeToolStripMenuItem,
                this.cutStartToolStripMenuItem,
                this.deleteToolStripMenuItem1,
                this.emptyfileToolStripMenuItem,
                this.toolStripSeparator4,
                this.translateTo00ToolStripMenuItem,
                this.mirrorZToolStripMenuItem1,
                this.verticalBySelectedPointsToolStripMenuItem,
                this.selectedPointsToNorthToolStripMenuItem});
            this.cylindersToolStripMenuItem.Name = "cylindersToolStripMenuItem";
            this.cylindersToolStripMenuItem.Text = "&Cylinders";
            // 
            // onlySelectedRecordsToolStripMenuItem
            // 
            this.onlySelectedRecordsToolStripMenuItem.Name = "onlySelectedRecordsToolStripMenuItem";
            this.onlySelectedRecordsToolStripMenuItem.Text = "Only selected records";
            this.onlySelectedRecordsToolStripMenuItem.Click += new System.EventHandler(this.onlySelectedRecordsToolStripMenuItem_Click);
            // 
            // allPointsToolStripMenuItem
            // 
            this.allPointsToolStripMenuItem.Name = "allPointsToolStripMenuItem";
            this.allPointsToolStripMenuItem.Text = "All points";
            this.allPointsToolStripMenuItem.Click += new System.EventHandler(this.allPointsToolStripMenuItem_Click);
            // 
            // yearsToolStripMenuItem
            // 
            this.yearsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItem14,
                this.toolStripMenuItem15,
                this.toolStripMenuItem16,
                this.toolStripMenuItem17});
            this.yearsToolStripMenuItem.Name = "yearsToolStripMenuItem";
            this.yearsToolStripMenuItem.Text = "Years";
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Text = "2008";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Text = "2007";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Text = "2006";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Text = "2005";
            this.toolStripMenuItem17.Click += new System.EventHandler(this.toolStripMenuItem17_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // cutStartToolStripMenuItem
            // 
            this.cutStartToolStripMenuItem.Name = "cutStartToolStripMenuItem";
            this.cutStartToolStripMenuItem.Text = "Cut start";
            this.cutStartToolStripMenuItem.Click += new System.EventHandler(this.cutStartToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // emptyfileToolStripMenuItem
            // 
            this.emptyfileToolStripMenuItem.Name = "emptyfileToolStripMenuItem";
            this.emptyfileToolStripMenuItem.Text = "Empty file";
            this.emptyfileToolStripMenuItem.Click += new System.EventHandler(this.emptyfileToolStripMenuItem_Click_1);
            // 
            // translateTo00ToolStripMenuItem
            // 
            this.translateTo00ToolStripMenuItem.Name = "translateTo00ToolStripMenuItem";
            this.translateTo00ToolStripMenuItem.Text = "Translate to 0,0";
            this.translateTo00ToolStripMenuItem.Click += new System.EventHandler(this.translateTo00ToolStripMenuItem_Click);
            // 
            // mirrorZToolStripMenuItem1
            // 
            this.mirrorZToolStripMenuItem1.Name = "mirrorZToolStripMenuItem1";
            this.mirrorZToolStripMenuItem1.Text = "Mirror Z";
            this.mirrorZToolStripMenuItem1.Click += new System.EventHandler(this.mirrorZToolStripMenuItem1_Click);
            // 
            // verticalBySelectedPointsToolStripMenuItem
            // 
            this.verticalBySelectedPointsToolStripMenuItem.Name = "verticalBySelectedPointsToolStripMenuItem";
            this.verticalBySelectedPointsToolStripMenuItem.Text = "Vertical by selected points";
            this.verticalBySelectedPointsToolStripMenuItem.Click += new System.EventHandler(this.verticalBySelectedPointsToolStripMenuItem_Click);
            // 
            // selectedPointsToNorthToolStripMenuItem
            // 
            this.selectedPointsToNorthToolStripMenuItem.Name = "selectedPointsToNorthToolStripMenuItem";
            this.selectedPointsToNorthToolStripMenuItem.Text = "Selected points to north";
            this.selectedPointsToNorthToolStripMenuItem.Click += new System.EventHandler(this.selectedPointsToNorthToolStripMenuItem_Click);
            // 
            // meshToolStripMenuItem
            // 
            this.meshToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.createMeshToolStripMenuItem,
                this.createMesh2ToolStripMenuItem,
                this.createMesh3ToolStripMenuItem,
                this.meshSurfaceToolStripMenuItem,
                this.toolStripSeparator5,
                this.createLPToolStripMenuItem,
                this.importSolToolStripMenuItem,
                this.importSolutionToolStripMenuItem,
                this.importSoutionToolStripMenuItem,
                this.importSolutionSmoothToolStripMenuItem,
                this.manyLayersToolStripMenuItem,
                this.createSolveToolStripMenuItem});
            this.meshToolStripMenuItem.Name = "meshToolStripMenuItem";
            this.meshToolStripMenuItem.Text = "&Mesh";
            // 
            // createMeshToolStripMenuItem
            // 
            this.createMeshToolStripMenuItem.Name = "createMeshToolStripMenuItem";
            this.createMeshToolStripMenuItem.Text = "Create mesh";
            this.createMeshToolStripMenuItem.Click += new System.EventHandler(this.createMeshToolStripMenuItem_Click);
            // 
            // createMesh2ToolStripMenuItem
            // 
            this.createMesh2ToolStripMenuItem.Name = "createMesh2ToolStripMenuItem";
            this.createMesh2ToolStripMenuItem.Text = "Create mesh 2";
            this.createMesh2ToolStripMenuItem.Click += new System.EventHandler(this.createMesh2ToolStripMenuItem_Click);
            // 
            // createMesh3ToolStripMenuItem
            // 
            this.createMesh3ToolStripMenuItem.Name = "createMesh3ToolStripMenuItem";
            this.createMesh3ToolStripMenuItem.Text = "Create mesh 3";
            this.createMesh3ToolStripMenuItem.Click += new System.EventHandler(this.createMesh3ToolStripMenuItem_Click);
            // 
            // meshSurfaceToolStripMenuItem
            // 
            this.meshSurfaceToolStripMenuItem.Name = "meshSurfaceToolStripMenuItem";
            this.meshSurfaceToolStripMenuItem.Text = "Mesh surface";
            this.meshSurfaceToolStripMenuItem.Click += new System.EventHandler(this.meshSurfaceToolStripMenuItem_Click);
            // 
            // createLPToolStripMenuItem
            // 
            this.createLPToolStripMenuItem.Name = "createLPToolStripMenuItem";
            this.createLPToolStripMenuItem.Text = "Create LP";
            this.createLPToolStripMenuItem.Click += new System.EventHandler(this.createLPToolStripMenuItem_Click);
            // 
            // importSolToolStripMenuItem
            // 
            this.importSolToolStripMenuItem.Name = "importSolToolStripMenuItem";
            this.importSolToolStripMenuItem.Text = "Import sol";
            this.importSolToolStripMenuItem.Click += new System.EventHandler(this.importSolToolStripMenuItem_Click);
            // 
            // importSolutionToolStripMenuItem
            // 
            this.importSolutionToolStripMenuItem.Name = "importSolutionToolStripMenuItem";
            this.importSolutionToolStripMenuItem.Text = "Import solution";
            this.importSolutionToolStripMenuItem.Click += new System.EventHandler(this.importSolutionToolStripMenuItem_Click);
            // 
            // importSoutionToolStripMenuItem
            // 
            this.importSoutionToolStripMenuItem.Name = "importSoutionToolStripMenuItem";
            this.importSoutionToolStripMenuItem.Text = "Import soution";
            this.importSoutionToolStripMenuItem.Click += new System.EventHandler(this.importSoutionToolStripMenuItem_Click);
            // 
            // importSolutionSmoothToolStripMenuItem
            // 
            this.importSolutionSmoothToolStripMenuItem.Name = "importSolutionSmoothToolStripMenuItem";
            this.importSolutionSmoothToolStripMenuItem.Text = "Import solution smooth";
            this.importSolutionSmoothToolStripMenuItem.Click += new System.EventHandler(this.importSolutionSmoothToolStripMenuItem_Click);
            // 
            // manyLayersToolStripMenuItem
            // 
            this.manyLayersToolStripMenuItem.Name = "manyLayersToolStripMenuItem";
            this.manyLayersToolStripMenuItem.Text = "Many layers";
            this.manyLayersToolStripMenuItem.Click += new System.EventHandler(this.manyLayersToolStripMenuItem_Click);
            // 
            // createSolveToolStripMenuItem
            // 
            this.createSolveToolStripMenuItem.Name = "createSolveToolStripMenuItem";
            this.createSolveToolStripMenuItem.Text = "Create && solve";
            this.createSolveToolStripMenuItem.Click += new System.EventHandler(this.createSolveToolStripMenuItem_Click);
            // 
            // cutsToolStripMenuItem
            // 
            this.cutsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.processOneToolStripMenuItem,
                this.calculateForAllCutsToolStripMenuItem,
                this.processAllToolStripMenuItem,
                this.macroCutsToolStripMenuItem,
                this.allAssymetriesToolStripMenuItem,
                this.cutNorthEastSouthWestToolStripMenuItem});
            this.cutsToolStripMenuItem.Name = "cutsToolStripMenuItem";
            this.cutsToolStripMenuItem.Text = "C&uts";
            // 
            // processOneToolStripMenuItem
            // 
            this.processOneToolStripMenuItem.Name = "processOneToolStripMenuItem";
            this.processOneToolStripMenuItem.Text = "Process one";
            this.processOneToolStripMenuItem.Click += new System.EventHandler(this.processOneToolStripMenuItem_Click);
            // 
            // calculateForAllCutsToolStripMenuItem
            // 
            this.calculateForAllCutsToolStripMenuItem.Name = "calculateForAllCutsToolStripMenuItem";
            this.calculateForAllCutsToolStripMenuItem.Text = "Calculate for all cuts...";
            this.calculateForAllCutsToolStripMenuItem.Click += new System.EventHandler(this.calculateForAllCutsToolStripMenuItem_Click);
            // 
            // processAllToolStripMenuItem
            // 
            this.processAllToolStripMenuItem.Name = "processAllToolStripMenuItem";
            this.processAllToolStripMenuItem.Text = "Process all";
            this.processAllToolStripMenuItem.Click += new System.EventHandler(this.processAllToolStripMenuItem_Click);
            // 
            // macroCutsToolStripMenuItem
            // 
            this.macroCutsToolStripMenuItem.Name = "macroCutsToolStripMenuItem";
            this.macroCutsToolStripMenuItem.Text = "Macro cuts";
            this.macroCutsToolStripMenuItem.Click += new System.EventHandler(this.macroCutsToolStripMenuItem_Click);
            // 
            // allAssymetriesToolStripMenuItem
            // 
            this.allAssymetriesToolStripMenuItem.Name = "allAssymetriesToolStripMenuItem";
            this.allAssymetriesToolStripMenuItem.Text = "All assymetries";
            this.allAssymetriesToolStripMenuItem.Click += new System.EventHandler(this.allAssymetriesToolStripMenuItem_Click);
            // 
            // cutNorthEastSouthWestToolStripMenuItem
            // 
            this.cutNorthEastSouthWestToolStripMenuItem.Name = "cutNorthEastSouthWestToolStripMenuItem";
            this.cutNorthEastSouthWestToolStripMenuItem.Text = "Cut north east south west";
            this.cutNorthEastSouthWestToolStripMenuItem.Click += new System.EventHandler(this.cutNorthEastSouthWestToolStripMenuItem_Click);
            // 
            // modelToolStripMenuItem
            // 
            this.modelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.compareModelWithPointsToolStripMenuItem,
                this.compareModelSingleThreadToolStripMenuItem,
                this.compareModelMacroToolStripMenuItem,
                this.adjustToPointsToolStripMenuItem,
                this.adjustToPointsFineAngleToolStripMenuItem,
                this.adjustToPointsTranslateToolStripMenuItem,
                this.toolStripSeparator6,
                this.calculateAboveDistanceToolStripMenuItem,
                this.camerasToCylindersToolStripMenuItem,
                this.planeToolStripMenuItem1,
                this.toolStripSeparator7,
                this.objectVolumeToolStripMenuItem,
                this.getMaxDisToolStripMenuItem,
                this.macroToolStripMenuItem,
                this.asdToolStripMenuItem});
            this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
            this.modelToolStripMenuItem.Text = "M&odel";
            // 
            // compareModelWithPointsToolStripMenuItem
            // 
            this.compareModelWithPointsToolStripMenuItem.Name = "compareModelWithPointsToolStripMenuItem";
            this.compareModelWithPointsToolStripMenuItem.Text = "Compare model with points";
            this.compareModelWithPointsToolStripMenuItem.Click += new System.EventHandler(this.compareModelWithPointsToolStripMenuItem_Click);
            // 
            // compareModelSingleThreadToolStripMenuItem
            // 
            this.compareModelSingleThreadToolStripMenuItem.Name = "compareModelSingleThreadToolStripMenuItem";
            this.compareModelSingleThreadToolStripMenuItem.Text = "Compare model with points (single thread)";
            this.compareModelSingleThreadToolStripMenuItem.Click += new System.EventHandler(this.compareModelSingleThreadToolStripMenuItem_Click);
            // 
            // compareModelMacroToolStripMenuItem
            // 
            this.compareModelMacroToolStripMenuItem.Name = "compareModelMacroToolStripMenuItem";
            this.compareModelMacroToolStripMenuItem.Text = "Compare model macro";
            this.compareModelMacroToolStripMenuItem.Click += new System.EventHandler(this.compareModelMacroToolStripMenuItem_Click);
            // 
            // adjustToPointsToolStripMenuItem
            // 
            this.adjustToPointsToolStripMenuItem.Name = "adjustToPointsToolStripMenuItem";
            this.adjustToPointsToolStripMenuItem.Text = "Adjust to points";
            this.adjustToPointsToolStripMenuItem.Click += new System.EventHandler(this.adjustToPointsToolStripMenuItem_Click);
            // 
            // adjustToPointsFineAngleToolStripMenuItem
            // 
            this.adjustToPointsFineAngleToolStripMenuItem.Name = "adjustToPointsFineAngleToolStripMenuItem";
            this.adjustToPointsFineAngleToolStripMenuItem.Text = "Adjust to points fine angle";
            this.adjustToPointsFineAngleToolStripMenuItem.Click += new System.EventHandler(this.adjustToPointsFineAngleToolStripMenuItem_Click);
            // 
            // adjustToPointsTranslateToolStripMenuItem
            // 
            this.adjustToPointsTranslateToolStripMenuItem.Name = "adjustToPointsTranslateToolStripMenuItem";
            this.adjustToPointsTranslateToolStripMenuItem.Text = "Adjust to points translate";
            this.adjustToPointsTranslateToolStripMenuItem.Click += new System.EventHandler(this.adjustToPointsTranslateToolStripMenuItem_Click);
            // 
            // calculateAboveDistanceToolStripMenuItem
            // 
            this.calculateAboveDistanceToolStripMenuItem.Name = "calculateAboveDistanceToolStripMenuItem";
            this.calculateAboveDistanceToolStripMenuItem.Text = "Calculate above distance";
            this.calculateAboveDistanceToolStripMenuItem.Click += new System.EventHandler(this.calculateAboveDistanceToolStripMenuItem_Click);
            // 
            // camerasToCylindersToolStripMenuItem
            // 
            this.camerasToCylindersToolStripMenuItem.Name = "camerasToCylindersToolStripMenuItem";
            this.camerasToCylindersToolStripMenuItem.Text = "Cameras to cylinders";
            this.camerasToCylindersToolStripMenuItem.Click += new System.EventHandler(this.camerasToCylindersToolStripMenuItem_Click);
            // 
            // planeToolStripMenuItem1
            // 
            this.planeToolStripMenuItem1.Name = "planeToolStripMenuItem1";
            this.planeToolStripMenuItem1.Text = "Plane";
            this.planeToolStripMenuItem1.Click += new System.EventHandler(this.planeToolStripMenuItem1_Click);
            // 
            // objectVolumeToolStripMenuItem
            // 
            this.objectVolumeToolStripMenuItem.Name = "objectVolumeToolStripMenuItem";
            this.objectVolumeToolStripMenuItem.Text = "Object volume";
            this.objectVolumeToolStripMenuItem.Click += new System.EventHandler(this.objectVolumeToolStripMenuItem_Click);
            // 
            // getMaxDisToolStripMenuItem
            // 
            this.getMaxDisToolStripMenuItem.Name = "getMaxDisToolStripMenuItem";
            this.getMaxDisToolStripMenuItem.Text = "Get max dis";
            this.getMaxDisToolStripMenuItem.Click += new System.EventHandler(this.getMaxDisToolStripMenuItem_Click);
            // 
            // macroToolStripMenuItem
            // 
            this.macroToolStripMenuItem.Name = "macroToolStripMenuItem";
            this.macroToolStripMenuItem.Text = "Macro";
            this.macroToolStripMenuItem.Click += new System.EventHandler(this.macroToolStripMenuItem_Click);
            // 
            // asdToolStripMenuItem
            // 
            this.asdToolStripMenuItem.Name = "asdToolStripMenuItem";
            this.asdToolStripMenuItem.Text = "asd";
            this.asdToolStripMenuItem.Click += new System.EventHandler(this.asdToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.showGridToolStripMenuItem,
                this.selectVisByPickToolStripMenuItem,
                this.selectByRectToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // showGridToolStripMenuItem
            // 
            this.showGridToolStripMenuItem.Name = "showGridToolStripMenuItem";
            this.showGridToolStripMenuItem.Text = "Show grid";
            this.showGridToolStripMenuItem.Click += new System.EventHandler(this.showGridToolStripMenuItem_Click);
            // 
            // selectVisByPickToolStripMenuItem
            // 
            this.selectVisByPickToolStripMenuItem.Name = "selectVisByPickToolStripMenuItem";
            this.selectVisByPickToolStripMenuItem.Text = "Select vis by pick";
            this.selectVisByPickToolStripMenuItem.Click += new System.EventHandler(this.selectVisByPickToolStripMenuItem_Click);
            // 
            // selectByRectToolStripMenuItem
            // 
            this.selectByRectToolStripMenuItem.Name = "selectByRectToolStripMenuItem";
            this.selectByRectToolStripMenuItem.Text = "Select by rect";
            this.selectByRectToolStripMenuItem.Click += new System.EventHandler(this.selectByRectToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripStatusLabelConnection,
                this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabelConnection
            // 
            this.toolStripStatusLabelConnection.Name = "toolStripStatusLabelConnection";
            this.toolStripStatusLabelConnection.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabelConnection.Text = "Connection state:";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.referenceToolStripMenuItem,
                this.toolStripMenuItem11,
                this.cameraToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // referenceToolStripMenuItem
            // 
            this.referenceToolStripMenuItem.Name = "referenceToolStripMenuItem";
            this.referenceToolStripMenuItem.Text = "Reference";
            this.referenceToolStripMenuItem.Click += new System.EventHandler(this.referenceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Text = "Clear tag";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem11_Click);
            // 
            // cameraToolStripMenuItem1
            // 
            this.cameraToolStripMenuItem1.Name = "cameraToolStripMenuItem1";
            this.cameraToolStripMenuItem1.Text = "Camera";
            this.cameraToolStripMenuItem1.Click += new System.EventHandler(this.cameraToolStripMenuItem1_Click);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.tabControl1);
            this.panelControls.Controls.Add(this.textBoxLog);
            this.panelControls.Controls.Add(this.groupBoxStylusPolling);
            this.panelControls.Controls.Add(this.groupBoxContinuosMode);
            this.panelControls.Controls.Add(this.flowLayoutPanelDevice);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(520, 700);
            // 
            // flowLayoutPanelDevice
            // 
            this.flowLayoutPanelDevice.Controls.Add(this.buttonOpenUSB);
            this.flowLayoutPanelDevice.Controls.Add(this.buttonOpenSerial);
            this.flowLayoutPanelDevice.Controls.Add(this.buttonClose);
            this.flowLayoutPanelDevice.Controls.Add(this.button1);
            this.flowLayoutPanelDevice.Controls.Add(this.button20);
            this.flowLayoutPanelDevice.AutoSize = true;
            this.flowLayoutPanelDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelDevice.Name = "flowLayoutPanelDevice";
            // 
            // groupBoxContinuosMode
            // 
            this.groupBoxContinuosMode.Controls.Add(this.buttonContinuousModeStart);
            this.groupBoxContinuosMode.Controls.Add(this.buttonContinuousModeStop);
            this.groupBoxContinuosMode.Controls.Add(this.buttonContinuousStylus);
            this.groupBoxContinuosMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxContinuosMode.Name = "groupBoxContinuosMode";
            this.groupBoxContinuosMode.Size = new System.Drawing.Size(520, 52);
            this.groupBoxContinuosMode.Text = "Continuous mode";
            // 
            // groupBoxStylusPolling
            // 
            this.groupBoxStylusPolling.Controls.Add(this.buttonStylusPollingModeStart);
            this.groupBoxStylusPolling.Controls.Add(this.buttonStylusPollingModeStop);
            this.groupBoxStylusPolling.Controls.Add(this.segmentLabel);
            this.groupBoxStylusPolling.Controls.Add(this.labelDiameter);
            this.groupBoxStylusPolling.Controls.Add(this.numericUpDown1);
            this.groupBoxStylusPolling.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxStylusPolling.Name = "groupBoxStylusPolling";
            this.groupBoxStylusPolling.Size = new System.Drawing.Size(520, 52);
            this.groupBoxStylusPolling.Text = "Stylus polling";
            // 
            // segmentLabel
            // 
            this.segmentLabel.AutoSize = true;
            this.segmentLabel.Location = new System.Drawing.Point(210, 24);
            this.segmentLabel.Name = "segmentLabel";
            this.segmentLabel.Text = "S1";
            // 
            // labelDiameter
            // 
            this.labelDiameter.AutoSize = true;
            this.labelDiameter.Location = new System.Drawing.Point(270, 24);
            this.labelDiameter.Name = "labelDiameter";
            this.labelDiameter.Text = "Diameter:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 1;
            this.numericUpDown1.Increment = new decimal(new int[] {5, 0, 0, 65536});
            this.numericUpDown1.Location = new System.Drawing.Point(340, 21);
            this.numericUpDown1.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(80, 20);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(520, 120);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPagePoints);
            this.tabControl1.Controls.Add(this.tabPageCylinders);
            this.tabControl1.Controls.Add(this.tabPageDevice);
            this.tabControl1.Controls.Add(this.tabPageTransform);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPagePoints
            // 
            this.tabPagePoints.Controls.Add(this.dataGridView1);
            this.tabPagePoints.Name = "tabPagePoints";
            this.tabPagePoints.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePoints.Text = "Points";
            this.tabPagePoints.UseVisualStyleBackColor = true;
            // 
            // tabPageCylinders
            // 
            this.tabPageCylinders.Controls.Add(this.dataGridView2);
            this.tabPageCylinders.Controls.Add(this.panelCylinderFilter);
            this.tabPageCylinders.Name = "tabPageCylinders";
            this.tabPageCylinders.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCylinders.Text = "Cylinders";
            this.tabPageCylinders.UseVisualStyleBackColor = true;
            // 
            // tabPageDevice
            // 
            this.tabPageDevice.Controls.Add(this.flowLayoutPanelCommands);
            this.tabPageDevice.Name = "tabPageDevice";
            this.tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDevice.Text = "Device";
            this.tabPageDevice.UseVisualStyleBackColor = true;
            // 
            // tabPageTransform
            // 
            this.tabPageTransform.Controls.Add(this.button19);
            this.tabPageTransform.Controls.Add(this.button18);
            this.tabPageTransform.Controls.Add(this.button16);
            this.tabPageTransform.Controls.Add(this.button15);
            this.tabPageTransform.Controls.Add(this.button11);
            this.tabPageTransform.Controls.Add(this.button10);
            this.tabPageTransform.Controls.Add(this.button17);
            this.tabPageTransform.Controls.Add(this.button12);
            this.tabPageTransform.Controls.Add(this.button14);
            this.tabPageTransform.Controls.Add(this.button13);
            this.tabPageTransform.Controls.Add(this.button8);
            this.tabPageTransform.Controls.Add(this.button7);
            this.tabPageTransform.Controls.Add(this.button9);
            this.tabPageTransform.Controls.Add(this.button3);
            this.tabPageTransform.Controls.Add(this.button4);
            this.tabPageTransform.Controls.Add(this.button6);
            this.tabPageTransform.Controls.Add(this.button5);
            this.tabPageTransform.Controls.Add(this.labelTranslate);
            this.tabPageTransform.Controls.Add(this.labelStep);
            this.tabPageTransform.Controls.Add(this.numericUpDown4);
            this.tabPageTransform.Controls.Add(this.labelRotate);
            this.tabPageTransform.Controls.Add(this.labelAngle);
            this.tabPageTransform.Controls.Add(this.numericUpDown3);
            this.tabPageTransform.Controls.Add(this.checkBox1);
            this.tabPageTransform.Controls.Add(this.ObjectCheckbox);
            this.tabPageTransform.Controls.Add(this.labelRotateSelected);
            this.tabPageTransform.Name = "tabPageTransform";
            this.tabPageTransform.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTransform.Text = "Transform";
            this.tabPageTransform.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnAdded);
            this.dataGridView1.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
            this.dataGridView1.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_RowHeaderMouseClick);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView1_SortCompare);
            this.dataGridView1.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserDeletedRow);
            this.dataGridView1.Click += new System.EventHandler(this.dataGridView1_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.SelectionChanged += new System.EventHandler(this.dataGridView2_SelectionChanged);
            this.dataGridView2.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView2_UserDeletedRow);
            this.dataGridView2.Click += new System.EventHandler(this.dataGridView2_Click);
            // 
            // panelCylinderFilter
            // 
            this.panelCylinderFilter.Controls.Add(this.labelMinDiameter);
            this.panelCylinderFilter.Controls.Add(this.numericUpDown2);
            this.panelCylinderFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCylinderFilter.Name = "panelCylinderFilter";
            this.panelCylinderFilter.Size = new System.Drawing.Size(506, 30);
            // 
            // labelMinDiameter
            // 
            this.labelMinDiameter.AutoSize = true;
            this.labelMinDiameter.Location = new System.Drawing.Point(6, 8);
            this.labelMinDiameter.Name = "labelMinDiameter";
            this.labelMinDiameter.Text = "Minimum diameter:";
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.DecimalPlaces = 1;
            this.numericUpDown2.Increment = new decimal(new int[] {5, 0, 0, 65536});
            this.numericUpDown2.Location = new System.Drawing.Point(120, 5);
            this.numericUpDown2.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // flowLayoutPanelCommands
            // 
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetActiveSta);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetStatus);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetSourceRotation);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetBoresight);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetPnoAsc);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGetPno);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetFormatAscii);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetFormatBinary);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetUnits);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetSourceRotation);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetBoresight);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonSetOutputFormat);
            this.flowLayoutPanelCommands.Controls.Add(this.buttonGenericCommand);
            this.flowLayoutPanelCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelCommands.Name = "flowLayoutPanelCommands";
            // 
            // labelTranslate
            // 
            this.labelTranslate.AutoSize = true;
            this.labelTranslate.Location = new System.Drawing.Point(10, 10);
            this.labelTranslate.Name = "labelTranslate";
            this.labelTranslate.Text = "Translate";
            // 
            // labelStep
            // 
            this.labelStep.AutoSize = true;
            this.labelStep.Location = new System.Drawing.Point(315, 33);
            this.labelStep.Name = "labelStep";
            this.labelStep.Text = "Step:";
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.DecimalPlaces = 2;
            this.numericUpDown4.Increment = new decimal(new int[] {1, 0, 0, 65536});
            this.numericUpDown4.Location = new System.Drawing.Point(360, 30);
            this.numericUpDown4.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown4.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // labelRotate
            // 
            this.labelRotate.AutoSize = true;
            this.labelRotate.Location = new System.Drawing.Point(10, 68);
            this.labelRotate.Name = "labelRotate";
            this.labelRotate.Text = "Rotate";
            // 
            // labelAngle
            // 
            this.labelAngle.AutoSize = true;
            this.labelAngle.Location = new System.Drawing.Point(315, 91);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Text = "Angle:";
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.DecimalPlaces = 3;
            this.numericUpDown3.Increment = new decimal(new int[] {1, 0, 0, 131072});
            this.numericUpDown3.Location = new System.Drawing.Point(360, 88);
            this.numericUpDown3.Maximum = new decimal(new int[] {360, 0, 0, 0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown3.Value = new decimal(new int[] {1, 0, 0, 131072});
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(10, 130);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "Main table";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ObjectCheckbox
            // 
            this.ObjectCheckbox.AutoSize = true;
            this.ObjectCheckbox.Location = new System.Drawing.Point(120, 130);
            this.ObjectCheckbox.Name = "ObjectCheckbox";
            this.ObjectCheckbox.Text = "Objects";
            this.ObjectCheckbox.UseVisualStyleBackColor = true;
            // 
            // labelRotateSelected
            // 
            this.labelRotateSelected.AutoSize = true;
            this.labelRotateSelected.Location = new System.Drawing.Point(10, 170);
            this.labelRotateSelected.Name = "labelRotateSelected";
            this.labelRotateSelected.Text = "Rotate selected rows";
            // 
            // buttonOpenUSB
            // 
            this.buttonOpenUSB.AutoSize = true;
            this.buttonOpenUSB.Name = "buttonOpenUSB";
            this.buttonOpenUSB.Text = "Open USB";
            this.buttonOpenUSB.UseVisualStyleBackColor = true;
            this.buttonOpenUSB.Click += new System.EventHandler(this.buttonOpenUSB_Click);
            // 
            // buttonOpenSerial
            // 
            this.buttonOpenSerial.AutoSize = true;
            this.buttonOpenSerial.Name = "buttonOpenSerial";
            this.buttonOpenSerial.Text = "Open serial";
            this.buttonOpenSerial.UseVisualStyleBackColor = true;
            this.buttonOpenSerial.Click += new System.EventHandler(this.buttonOpenSerial_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AutoSize = true;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.Name = "button1";
            this.button1.Text = "Show Pointer";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button20
            // 
            this.button20.AutoSize = true;
            this.button20.Name = "button20";
            this.button20.Text = "Beep";
            this.button20.UseVisualStyleBackColor = true;
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // buttonContinuousModeStart
            // 
            this.buttonContinuousModeStart.Location = new System.Drawing.Point(10, 19);
            this.buttonContinuousModeStart.Size = new System.Drawing.Size(90, 25);
            this.buttonContinuousModeStart.Name = "buttonContinuousModeStart";
            this.buttonContinuousModeStart.Text = "Start";
            this.buttonContinuousModeStart.UseVisualStyleBackColor = true;
            this.buttonContinuousModeStart.Click += new System.EventHandler(this.buttonContinuousModeStart_Click);
            // 
            // buttonContinuousModeStop
            // 
            this.buttonContinuousModeStop.Location = new System.Drawing.Point(106, 19);
            this.buttonContinuousModeStop.Size = new System.Drawing.Size(90, 25);
            this.buttonContinuousModeStop.Name = "buttonContinuousModeStop";
            this.buttonContinuousModeStop.Text = "Stop";
            this.buttonContinuousModeStop.UseVisualStyleBackColor = true;
            this.buttonContinuousModeStop.Click += new System.EventHandler(this.buttonContinuousModeStop_Click);
            // 
            // buttonContinuousStylus
            // 
            this.buttonContinuousStylus.Location = new System.Drawing.Point(202, 19);
            this.buttonContinuousStylus.Size = new System.Drawing.Size(120, 25);
            this.buttonContinuousStylus.Name = "buttonContinuousStylus";
            this.buttonContinuousStylus.Text = "Continuous stylus";
            this.buttonContinuousStylus.UseVisualStyleBackColor = true;
            this.buttonContinuousStylus.Click += new System.EventHandler(this.buttonContinuousStylus_Click);
            // 
            // buttonStylusPollingModeStart
            // 
            this.buttonStylusPollingModeStart.Location = new System.Drawing.Point(10, 19);
            this.buttonStylusPollingModeStart.Size = new System.Drawing.Size(90, 25);
            this.buttonStylusPollingModeStart.Name = "buttonStylusPollingModeStart";
            this.buttonStylusPollingModeStart.Text = "Start";
            this.buttonStylusPollingModeStart.UseVisualStyleBackColor = true;
            this.buttonStylusPollingModeStart.Click += new System.EventHandler(this.buttonStylusPollingModeStart_Click);
            // 
            // buttonStylusPollingModeStop
            // 
            this.buttonStylusPollingModeStop.Location = new System.Drawing.Point(106, 19);
            this.buttonStylusPollingModeStop.Size = new System.Drawing.Size(90, 25);
            this.buttonStylusPollingModeStop.Name = "buttonStylusPollingModeStop";
            this.buttonStylusPollingModeStop.Text = "Stop";
            this.buttonStylusPollingModeStop.UseVisualStyleBackColor = true;
            this.buttonStylusPollingModeStop.Click += new System.EventHandler(this.buttonStylusPollingModeStop_Click);
            // 
            // buttonGetActiveSta
            // 
            this.buttonGetActiveSta.Size = new System.Drawing.Size(150, 25);
            this.buttonGetActiveSta.Name = "buttonGetActiveSta";
            this.buttonGetActiveSta.Text = "Get active station";
            this.buttonGetActiveSta.UseVisualStyleBackColor = true;
            this.buttonGetActiveSta.Click += new System.EventHandler(this.buttonGetActiveSta_Click);
            // 
            // buttonGetStatus
            // 
            this.buttonGetStatus.Size = new System.Drawing.Size(150, 25);
            this.buttonGetStatus.Name = "buttonGetStatus";
            this.buttonGetStatus.Text = "Get status";
            this.buttonGetStatus.UseVisualStyleBackColor = true;
            this.buttonGetStatus.Click += new System.EventHandler(this.buttonGetStatus_Click);
            // 
            // buttonGetSourceRotation
            // 
            this.buttonGetSourceRotation.Size = new System.Drawing.Size(150, 25);
            this.buttonGetSourceRotation.Name = "buttonGetSourceRotation";
            this.buttonGetSourceRotation.Text = "Get source rotation";
            this.buttonGetSourceRotation.UseVisualStyleBackColor = true;
            this.buttonGetSourceRotation.Click += new System.EventHandler(this.buttonGetSourceRotation_Click);
            // 
            // buttonGetBoresight
            // 
            this.buttonGetBoresight.Size = new System.Drawing.Size(150, 25);
            this.buttonGetBoresight.Name = "buttonGetBoresight";
            this.buttonGetBoresight.Text = "Get boresight";
            this.buttonGetBoresight.UseVisualStyleBackColor = true;
            this.buttonGetBoresight.Click += new System.EventHandler(this.buttonGetBoresight_Click);
            // 
            // buttonGetPnoAsc
            // 
            this.buttonGetPnoAsc.Size = new System.Drawing.Size(150, 25);
            this.buttonGetPnoAsc.Name = "buttonGetPnoAsc";
            this.buttonGetPnoAsc.Text = "Get PnoAsc";
            this.buttonGetPnoAsc.UseVisualStyleBackColor = true;
            this.buttonGetPnoAsc.Click += new System.EventHandler(this.buttonGetPnoAsc_Click);
            // 
            // buttonGetPno
            // 
            this.buttonGetPno.Size = new System.Drawing.Size(150, 25);
            this.buttonGetPno.Name = "buttonGetPno";
            this.buttonGetPno.Text = "Get Pno";
            this.buttonGetPno.UseVisualStyleBackColor = true;
            this.buttonGetPno.Click += new System.EventHandler(this.buttonGetPno_Click);
            // 
            // buttonSetFormatAscii
            // 
            this.buttonSetFormatAscii.Size = new System.Drawing.Size(150, 25);
            this.buttonSetFormatAscii.Name = "buttonSetFormatAscii";
            this.buttonSetFormatAscii.Text = "Set format ASCII";
            this.buttonSetFormatAscii.UseVisualStyleBackColor = true;
            this.buttonSetFormatAscii.Click += new System.EventHandler(this.buttonSetFormatAscii_Click);
            // 
            // buttonSetFormatBinary
            // 
            this.buttonSetFormatBinary.Size = new System.Drawing.Size(150, 25);
            this.buttonSetFormatBinary.Name = "buttonSetFormatBinary";
            this.buttonSetFormatBinary.Text = "Set format binary";
            this.buttonSetFormatBinary.UseVisualStyleBackColor = true;
            this.buttonSetFormatBinary.Click += new System.EventHandler(this.buttonSetFormatBinary_Click);
            // 
            // buttonSetUnits
            // 
            this.buttonSetUnits.Size = new System.Drawing.Size(150, 25);
            this.buttonSetUnits.Name = "buttonSetUnits";
            this.buttonSetUnits.Text = "Set units metric";
            this.buttonSetUnits.UseVisualStyleBackColor = true;
            this.buttonSetUnits.Click += new System.EventHandler(this.buttonSetUnits_Click);
            // 
            // buttonSetSourceRotation
            // 
            this.buttonSetSourceRotation.Size = new System.Drawing.Size(150, 25);
            this.buttonSetSourceRotation.Name = "buttonSetSourceRotation";
            this.buttonSetSourceRotation.Text = "Set source rotation";
            this.buttonSetSourceRotation.UseVisualStyleBackColor = true;
            this.buttonSetSourceRotation.Click += new System.EventHandler(this.buttonSetSourceRotation_Click);
            // 
            // buttonSetBoresight
            // 
            this.buttonSetBoresight.Size = new System.Drawing.Size(150, 25);
            this.buttonSetBoresight.Name = "buttonSetBoresight";
            this.buttonSetBoresight.Text = "Set boresight";
            this.buttonSetBoresight.UseVisualStyleBackColor = true;
            this.buttonSetBoresight.Click += new System.EventHandler(this.buttonSetBoresight_Click);
            // 
            // buttonSetOutputFormat
            // 
            this.buttonSetOutputFormat.Size = new System.Drawing.Size(150, 25);
            this.buttonSetOutputFormat.Name = "buttonSetOutputFormat";
            this.buttonSetOutputFormat.Text = "Set output format";
            this.buttonSetOutputFormat.UseVisualStyleBackColor = true;
            this.buttonSetOutputFormat.Click += new System.EventHandler(this.buttonSetOutputFormat_Click);
            // 
            // buttonGenericCommand
            // 
            this.buttonGenericCommand.Size = new System.Drawing.Size(150, 25);
            this.buttonGenericCommand.Name = "buttonGenericCommand";
            this.buttonGenericCommand.Text = "Generic command O1";
            this.buttonGenericCommand.UseVisualStyleBackColor = true;
            this.buttonGenericCommand.Click += new System.EventHandler(this.buttonGenericCommand_Click);
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point(10, 28);
            this.button19.Size = new System.Drawing.Size(45, 25);
            this.button19.Name = "button19";
            this.button19.Text = "+X";
            this.button19.UseVisualStyleBackColor = true;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // button18
            // 
            this.button18.Location = new System.Drawing.Point(60, 28);
            this.button18.Size = new System.Drawing.Size(45, 25);
            this.button18.Name = "button18";
            this.button18.Text = "-X";
            this.button18.UseVisualStyleBackColor = true;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(110, 28);
            this.button16.Size = new System.Drawing.Size(45, 25);
            this.button16.Name = "button16";
            this.button16.Text = "+Y";
            this.button16.UseVisualStyleBackColor = true;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(160, 28);
            this.button15.Size = new System.Drawing.Size(45, 25);
            this.button15.Name = "button15";
            this.button15.Text = "-Y";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(210, 28);
            this.button11.Size = new System.Drawing.Size(45, 25);
            this.button11.Name = "button11";
            this.button11.Text = "+Z";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(260, 28);
            this.button10.Size = new System.Drawing.Size(45, 25);
            this.button10.Name = "button10";
            this.button10.Text = "-Z";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point(10, 86);
            this.button17.Size = new System.Drawing.Size(45, 25);
            this.button17.Name = "button17";
            this.button17.Text = "+X";
            this.button17.UseVisualStyleBackColor = true;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(60, 86);
            this.button12.Size = new System.Drawing.Size(45, 25);
            this.button12.Name = "button12";
            this.button12.Text = "-X";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(110, 86);
            this.button14.Size = new System.Drawing.Size(45, 25);
            this.button14.Name = "button14";
            this.button14.Text = "+Y";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(160, 86);
            this.button13.Size = new System.Drawing.Size(45, 25);
            this.button13.Name = "button13";
            this.button13.Text = "-Y";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(210, 86);
            this.button8.Size = new System.Drawing.Size(45, 25);
            this.button8.Name = "button8";
            this.button8.Text = "+Z";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(260, 86);
            this.button7.Size = new System.Drawing.Size(45, 25);
            this.button7.Name = "button7";
            this.button7.Text = "-Z";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(230, 126);
            this.button9.Size = new System.Drawing.Size(90, 25);
            this.button9.Name = "button9";
            this.button9.Text = "Merge";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(10, 188);
            this.button3.Size = new System.Drawing.Size(70, 25);
            this.button3.Name = "button3";
            this.button3.Text = "X +0.1";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(85, 188);
            this.button4.Size = new System.Drawing.Size(70, 25);
            this.button4.Name = "button4";
            this.button4.Text = "X -0.1";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(160, 188);
            this.button6.Size = new System.Drawing.Size(70, 25);
            this.button6.Name = "button6";
            this.button6.Text = "Y +0.1";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(235, 188);
            this.button5.Size = new System.Drawing.Size(70, 25);
            this.button5.Name = "button5";
            this.button5.Text = "Y -0.1";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // singleViewportLayout1
            // 
            this.singleViewportLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.singleViewportLayout1.Name = "singleViewportLayout1";
            this.singleViewportLayout1.SelectionChanged += new System.EventHandler(this.singleViewportLayout1_SelectionChanged);
            this.singleViewportLayout1.Click += new System.EventHandler(this.singleViewportLayout1_Click_1);
            this.singleViewportLayout1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.singleViewportLayout1_MouseClick);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML files (*.xml)|*.xml|Text files (*.txt;*.pfd)|*.txt;*.pfd|OBJ files (*.obj)|*.obj";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "XML files (*.xml)|*.xml|PNG images (*.png)|*.png|OBJ files (*.obj)|*.obj|CSV files (*.csv)|*.csv";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 760);
            this.Controls.Add(this.singleViewportLayout1);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "Fastrak API Test Application";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.flowLayoutPanelDevice.ResumeLayout(false);
            this.flowLayoutPanelDevice.PerformLayout();
            this.groupBoxContinuosMode.ResumeLayout(false);
            this.groupBoxStylusPolling.ResumeLayout(false);
            this.groupBoxStylusPolling.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPagePoints.ResumeLayout(false);
            this.tabPageCylinders.ResumeLayout(false);
            this.tabPageDevice.ResumeLayout(false);
            this.tabPageTransform.ResumeLayout(false);
            this.tabPageTransform.PerformLayout();
            this.panelCylinderFilter.ResumeLayout(false);
            this.panelCylinderFilter.PerformLayout();
            this.flowLayoutPanelCommands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnection;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelDevice;
        private System.Windows.Forms.GroupBox groupBoxContinuosMode;
        private System.Windows.Forms.GroupBox groupBoxStylusPolling;
        private System.Windows.Forms.Label segmentLabel;
        private System.Windows.Forms.Label labelDiameter;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPagePoints;
        private System.Windows.Forms.TabPage tabPageCylinders;
        private System.Windows.Forms.TabPage tabPageDevice;
        private System.Windows.Forms.TabPage tabPageTransform;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Panel panelCylinderFilter;
        private System.Windows.Forms.Label labelMinDiameter;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCommands;
        private System.Windows.Forms.Label labelTranslate;
        private System.Windows.Forms.Label labelStep;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.Label labelRotate;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox ObjectCheckbox;
        private System.Windows.Forms.Label labelRotateSelected;
        private devDept.Eyeshot.SingleViewportLayout singleViewportLayout1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDataToXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appendPointsXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importPointsFromTxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importTxtDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openDisksToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem importPfdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importCylindersXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem importModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveModelFileOBJToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveScreenShotToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aSCIIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bINARYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mETRICToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boresightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activeStationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotationToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem boresightToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pnoAscToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pnoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fTCmdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showOnlyThisLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlyThisLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllLayersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findBestFitOfPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem organizeTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interpolateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calculatePolarCoordinateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem macroToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem countCameraAmountForPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cylindersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlySelectedRecordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yearsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem emptyfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem translateTo00ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mirrorZToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem verticalBySelectedPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectedPointsToNorthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMeshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMesh2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMesh3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meshSurfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem createLPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSoutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSolutionSmoothToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manyLayersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createSolveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processOneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calculateForAllCutsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem macroCutsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allAssymetriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutNorthEastSouthWestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareModelWithPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareModelSingleThreadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareModelMacroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adjustToPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adjustToPointsFineAngleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adjustToPointsTranslateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem calculateAboveDistanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem camerasToCylindersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem objectVolumeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getMaxDisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem macroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem asdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectVisByPickToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectByRectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem referenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem cameraToolStripMenuItem1;
        private System.Windows.Forms.Button buttonOpenUSB;
        private System.Windows.Forms.Button buttonOpenSerial;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Button buttonContinuousModeStart;
        private System.Windows.Forms.Button buttonContinuousModeStop;
        private System.Windows.Forms.Button buttonContinuousStylus;
        private System.Windows.Forms.Button buttonStylusPollingModeStart;
        private System.Windows.Forms.Button buttonStylusPollingModeStop;
        private System.Windows.Forms.Button buttonGetActiveSta;
        private System.Windows.Forms.Button buttonGetStatus;
        private System.Windows.Forms.Button buttonGetSourceRotation;
        private System.Windows.Forms.Button buttonGetBoresight;
        private System.Windows.Forms.Button buttonGetPnoAsc;
        private System.Windows.Forms.Button buttonGetPno;
        private System.Windows.Forms.Button buttonSetFormatAscii;
        private System.Windows.Forms.Button buttonSetFormatBinary;
        private System.Windows.Forms.Button buttonSetUnits;
        private System.Windows.Forms.Button buttonSetSourceRotation;
        private System.Windows.Forms.Button buttonSetBoresight;
        private System.Windows.Forms.Button buttonSetOutputFormat;
        private System.Windows.Forms.Button buttonGenericCommand;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
    }
}

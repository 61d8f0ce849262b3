/*
 * Drives the main form as a user would and checks what each device job leaves behind: button
 * states, log lines, the point and axis tables, 3D entities and the cursor. Each test first calls
 * Open. Open resets the form's static counters, builds a fresh form through FormHarness and points
 * FASTRAK_SAMPLES at a file of sample lines for the device to read. Clicks go through FormHarness,
 * whose timer answers any dialog a click opens. Log clears the log box, so each call returns only
 * the lines written since the previous call. Dispose closes the form, and the harness then
 * releases the static device state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using ObraTix.Polhemus.Fastrak;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;
using static FormHarness;

namespace Tests
{
	// The device jobs D1..D8 of FormMain, run through its buttons and menus over the FtApi stand-in.
	public sealed class DeviceJobsTests : IDisposable
	{
		/// <summary>
		/// Set by Open and closed in Dispose. xUnit builds a new instance for each test, so each
		/// test gets its own form.
		/// </summary>
		FormMain form;

		FormMain Open(params string[] samples)
		{
			return form = Start(samples);
		}

		// A fresh program whose device will read these samples.
		internal static FormMain Start(params string[] samples)
		{
			// The program runs under Application.Run, whose context raises the device events on the UI thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			// These statics would otherwise carry over from earlier tests. Starting at 0 is why
			// D7's first jump gives layer 1.
			FormMain.Counter = FormMain.PointsLayer = 0;
			FormMain form = FormHarness.Open();
			// Runs after FormHarness.Open because Write places the file in the fresh folder that
			// Open creates.
			Environment.SetEnvironmentVariable("FASTRAK_SAMPLES", Write("samples.txt", samples));
			return form;
		}

		// Closing the form ends the connection (FormHarness).
		public void Dispose()
		{
			form.Close();
		}

		// A sample of station 1 (positions in cm, button 1 while pressed).
		internal static string S(double x, double y, double z, double roll = 0, int button = 0)
		{
			// Invariant text keeps a dot as the decimal sign whatever the culture. For example,
			// S(1.5, 7, -0.5, 0, 1) gives "1 1.5 7 -0.5 0 0 0 1".
			return FormattableString.Invariant($"1 {x} {y} {z} 0 0 {roll} {button}");
		}

		T Get<T>(string name)
		{
			return FormHarness.Get<T>(form, name);
		}

		List<string> Click(string name, params object[] answers)
		{
			return FormHarness.Click(form, name, answers);
		}

		// The lines logged since the last call.
		string[] Log()
		{
			TextBox log = Get<TextBox>("textBoxLog");
			// Blank lines are dropped, and the clear makes the next call see only newer lines.
			string[] lines = log.Lines.Where(l => l.Length > 0).ToArray();
			log.Clear();
			return lines;
		}

		string Enabled()
		{
			// The names of the enabled buttons, in this fixed order, so that a whole button state
			// compares as one string.
			return string.Join(" ", new[] { "buttonOpenUSB", "buttonOpenSerial", "buttonClose", "button1", "buttonContinuousModeStart", "buttonContinuousModeStop",
				"buttonStylusPollingModeStart", "buttonStylusPollingModeStop", "buttonContinuousStylus" }.Where(b => Get<Button>(b).Enabled));
		}

		DataTable Points()
		{
			return (DataTable)Grid(form).DataSource;
		}

		DataTable Axes()
		{
			// The axis grid is bound through a BindingSource, unlike the point grid, which is
			// bound to its table directly.
			return (DataTable)((BindingSource)Grid(form, 2).DataSource).DataSource;
		}

		// The joints that the device jobs add (the grid's own redraw adds joints tagged with their row).
		IEnumerable<Joint> Joints()
		{
			return View(form).Entities.OfType<Joint>().Where(j => j.EntityData == null);
		}

		static string Rows(DataTable table, int columns)
		{
			// Takes the first columns of each row as raw text. For example, an axis row with 5
			// columns reads "1 *^/A1/S1 10 0 0".
			return string.Join("; ", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray.Take(columns))));
		}

		[Fact]
		public void D1_OpensUsbAndSerialWithTheSettingsAndCloses()
		{
			Open(S(1, 2, 3));
			var settings = FormHarness.Settings();
			// The settings are shared by every test, so the port and baud rate are restored in the
			// finally block.
			object port = settings["ComPortNumber"], baud = settings["ComPortBaudrate"];
			ToolStripItem state = Get<ToolStripItem>("toolStripStatusLabelConnection");
			try
			{
				Assert.Equal("Connection state: FT_NO_CONNECTION", state.Text);
				Assert.Equal("buttonOpenUSB buttonOpenSerial", Enabled());
				Click("buttonOpenUSB");
				Assert.Equal("Connection state: FT_USB_CONNECTION", state.Text);
				Assert.Equal("buttonClose button1 buttonContinuousModeStart buttonStylusPollingModeStart buttonContinuousStylus", Enabled());
				Click("buttonClose");
				Assert.Equal("Connection state: FT_NO_CONNECTION", state.Text);

				// The Action is the answer the harness timer gives to the options dialog: it sets
				// the port and baud rate, then accepts.
				Action<int> options = number => Click("optionsToolStripMenuItem", (Action<Form>)(f =>
				{
					FormHarness.Get<NumericUpDown>(f, "numericUpDownComPort").Value = number;
					FormHarness.Get<ComboBox>(f, "comboBoxBaudrate").SelectedItem = 19200;
					f.AcceptButton.PerformClick();
				}));
				options(17);
				Click("buttonOpenSerial");
				// Port 17 is expected to fail: the exception is logged, and the buttons stay as
				// they are with no connection.
				Assert.Equal(new[] { "FtApiException: cannot open serial port 17 at 19200 baud" }, Log());
				Assert.Equal("buttonOpenUSB buttonOpenSerial", Enabled());
				options(16);
				Click("buttonOpenSerial");
				Assert.Equal("Connection state: FT_RS232_CONNECTION", state.Text);
				Assert.Equal("buttonClose button1 buttonContinuousModeStart buttonStylusPollingModeStart buttonContinuousStylus", Enabled());
			}
			finally
			{
				settings["ComPortNumber"] = port;
				settings["ComPortBaudrate"] = baud;
			}
		}

		[Fact]
		public void D2_EveryQueryAndItsMenuTwinLogsWhatTheDeviceHolds()
		{
			// The expected 10, -2 and 5 are these centimetre values divided by 2.54, because the
			// status shows English units.
			Open(Enumerable.Repeat(S(25.4, -5.08, 12.7, 30), 2).ToArray());
			string[] buttons = { "buttonGetActiveSta", "buttonGetStatus", "buttonGetSourceRotation", "buttonGetBoresight", "buttonGetPnoAsc", "buttonGetPno", "buttonGenericCommand" };
			string[] menus = { "activeStationToolStripMenuItem", "statusToolStripMenuItem", "rotationToolStripMenuItem1", "boresightToolStripMenuItem1", "pnoAscToolStripMenuItem", "pnoToolStripMenuItem", "fTCmdToolStripMenuItem" };
			Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>("tabPageDevice");
			// Both passes expect the same log because each reopens the connection and closes it at
			// the end.
			foreach (string[] items in new[] { buttons, menus })
			{
				Click("buttonOpenUSB");
				// Discards the lines written by opening the connection.
				Log();
				foreach (string item in items)
				{
					Click(item);
				}
				Assert.Equal(new[]
				{
					"GetActiveSta: STATION_1",
					"GetStatus: USB connection, English units, ASCII format, stations 0x1, sample 0 of 2",
					"GetSourceRotation: az: 0, el: 0, roll: 0",
					"GetBoresightRefAngles: az: 0, el: 0, roll: 0",
					"GetPnoAsc: 01   10.00  -2.00   5.00   0.00   0.00  30.00",
					"GetPno: x: 10, y: -2, z: 5, az: 0, el: 0, roll: 30",
					"Generic command 'O1' response: '01O 0x000E'",
				}, Log());
				Click("buttonClose");
			}
		}

		[Fact]
		public void D3_EverySettingAndItsMenuTwinIsSetOnTheDevice()
		{
			Open(S(0, 0, 0));
			string[][] passes =
			{
				new[] { "buttonSetUnits", "buttonSetFormatBinary", "buttonGetStatus", "buttonSetFormatAscii", "buttonSetSourceRotation", "buttonSetBoresight", "buttonSetOutputFormat" },
				new[] { "mETRICToolStripMenuItem", "bINARYToolStripMenuItem", "buttonGetStatus", "aSCIIToolStripMenuItem", "rotationToolStripMenuItem", "boresightToolStripMenuItem", "outFormatToolStripMenuItem" },
			};
			Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>("tabPageDevice");
			foreach (string[] items in passes)
			{
				Click("buttonOpenUSB");
				Log();
				// After the settings, these queries read them back from the device.
				foreach (string item in items.Concat(new[] { "buttonGetStatus", "buttonGetSourceRotation", "buttonGetBoresight", "buttonGenericCommand" }))
				{
					Click(item);
				}
				Assert.Equal(new[]
				{
					"SetUnits = FT_METRIC",
					"SetFormat = FT_BINARY",
					"GetStatus: USB connection, metric units, binary format, stations 0x1, sample 0 of 1",
					"SetFormat = FT_ASCII",
					"SetSourceRotation = az: 1.22, el: 2.34, roll: 16.77",
					"SetBoresight = az: 45, el: 45, roll: 45",
					"SetOutputFormat Old OutputFlags: ODS_CRLF, ODS_PNO, Binary: False, Metric: True",
					"GetStatus: USB connection, metric units, ASCII format, stations 0x1, sample 0 of 1",
					"GetSourceRotation: az: 1.22, el: 2.34, roll: 16.77",
					"GetBoresightRefAngles: az: 45, el: 45, roll: 45",
					"Generic command 'O1' response: '01O 0x000C'",
				}, Log());
				Click("buttonClose");
			}
		}

		[Fact]
		public void D4_TimerRecordsAPointEachTickAndAfter5sStillSwitchesToStylusPolling()
		{
			// 5 moving samples, then the stylus rests with its button pressed (the timer reads positions only)
			Open(Enumerable.Range(0, 5).Select(i => S(i, 0, 0)).Concat(Enumerable.Repeat(S(4, 0, 0, 0, 1), 75)).ToArray());
			Click("buttonOpenUSB");
			Click("mETRICToolStripMenuItem");
			Click("buttonContinuousModeStart");
			Pump(() => Points().Rows.Count >= 2);
			Click("buttonContinuousModeStop");
			int stopped = Points().Rows.Count;
			// The grid shows one more row than the table, which is the grid's row for adding new
			// entries.
			Assert.Equal(stopped + 1, Grid(form).Rows.Count);
			// Waiting 300 ms with no new rows shows that the stop really stopped the timer.
			Pump(() => false, 300);
			Assert.Equal(stopped, Points().Rows.Count);
			Stopwatch run = Stopwatch.StartNew();
			Click("buttonContinuousModeStart");
			Pump(() => FtDevice.IsInStylusPollingMode(), 8000);
			Assert.InRange(run.ElapsedMilliseconds, 5000, 8000);
			Assert.False(Get<System.Windows.Forms.Timer>("timer1").Enabled);
			int n = Points().Rows.Count;
			// Expected rows read id, layer, x: layer 1 before the stop, 2 after it and 3 on the
			// last row, with x capped at 4. With stopped = 2, the rows begin "0 1 0", "1 1 1", "2
			// 2 2".
			Assert.Equal(Enumerable.Range(0, n).Select(i => i + " " + (i < stopped ? 1 : i < n - 1 ? 2 : 3) + " " + Math.Min(i, 4)), Points().Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
			Assert.Equal(n, Joints().Count());
			// the samples the timer left are polled, all pressed: each is an axis row
			DataTable axes = Axes();
			// Every sample the timer did not read is pressed, so each one becomes an axis row.
			Pump(() => axes.Rows.Count == 80 - n);
			Assert.Equal(string.Join("; ", Enumerable.Range(1, 80 - n).Select(k => k + (k == 1 ? " *^/A1/S1" : " /S" + k) + " 4 0 0")), Rows(axes, 5));
		}

		[Fact]
		public void D5_StylusPollingRecordsAxisRowsAndAJumpWithATurnSwitchesToThePointer()
		{
			// a sample not pressed, three pressed 5 apart, then a jump of 60 with a roll change of 80
			Open(S(10, 0, 0), S(10, 0, 0, 0, 1), S(10, 0, 5, 10, 1), S(10, 0, 10, 20, 1), S(70, 0, 10, 100, 1));
			Click("buttonOpenUSB");
			var shown = new List<string>();
			FormHarness.Run(() =>
			{
				// Clicked here, not through Click, whose own answering would close the dialog if it came at once.
				Get<Button>("buttonStylusPollingModeStart").PerformClick();
				// Waits up to 9 s for the StylusForm dialog that the jump opens. The answer sets
				// the diameter to 3.
				Pump(() => shown.Count > 0, 9000);
			}, (Action<Form>)(f =>
			{
				shown.Add(f.GetType().Name);
				FormHarness.Get<NumericUpDown>(f, "numericUpDownDiameter").Value = 3;
				f.AcceptButton.PerformClick();
			}));
			DataTable axes = Axes();
			Assert.Equal("1 *^/A1/S1 10 0 0 0 0 0 2; 2 /S2 10 0 5 0 0 10 2; 3 /S3 10 0 10 0 0 20 2", Rows(axes, 9));
			// One bar joins each pair of consecutive axis points.
			Assert.Equal("10 0 0>10 0 5; 10 0 5>10 0 10", string.Join("; ", View(form).Entities.OfType<Bar>().Select(b => string.Join(">", b.Vertices.Select(v => v.X + " " + v.Y + " " + v.Z)))));
			Assert.Equal(new[] { "StylusForm" }, shown);
			Assert.Equal(3, PollingData.Diameter);
			Assert.True(FtDevice.IsInContinuousMode() && !FtDevice.IsInStylusPollingMode() && Get<bool>("PointerOn"));
		}

		[Fact]
		public void D6_PointerModeMovesTheCursorAndClicksAtMostEvery200ms()
		{
			// x +1, z -1 move the cursor 20 px left and up, x +0.5, z +0.5 10 px left and down (y is not used);
			// the samples come 120 ms apart: of the pressed ones (360, 480, 600 ms) the first and the last click
			Open(S(1, 0, -1), S(1.5, 7, -0.5), S(1.5, 7, -0.5), S(1.5, 7, -0.5, 0, 1), S(1.5, 7, -0.5, 0, 1), S(1.5, 7, -0.5, 0, 1));
			Click("buttonOpenUSB");
			Click("mETRICToolStripMenuItem");
			// Placed at the origin so that the log's screen point can be computed predictably.
			form.Location = Point.Empty;
			TextBox log = Get<TextBox>("textBoxLog");
			Point target = log.PointToScreen(new Point(log.Width / 2, log.Height / 2));
			int samples = 0, clicks = 0;
			log.MouseDown += (s, e) => clicks++;
			// Sleeping 120 ms in the handler spaces the samples 120 ms apart.
			FtDevice.ContinuousDataReceived += d => { samples++; Thread.Sleep(120); };
			// Starts 30 px right of and 10 px below the target. Moving 20 left and up, then 10
			// left and down, gives 30-20-10 = 0 and 10-20+10 = 0.
			Cursor.Position = new Point(target.X + 30, target.Y + 10);
			// The empty answer closes any dialog that the pointer button opens.
			FormHarness.Run(() => Click("button1"), (Action<Form>)(f => { }));
			Pump(() => samples == 6);
			Pump(() => false, 300);
			Assert.Equal(target, Cursor.Position);
			// The last samples repeat one position, so the last movement shown is zero.
			Assert.Equal("mov1: 0, mov2: 0", Get<ToolStripItem>("toolStripStatusLabel1").Text);
			Assert.Equal("Hide Pointer", Get<Button>("button1").Text);
			// The 480 ms sample comes within 200 ms of the 360 ms click, so only the 360 ms and
			// 600 ms samples click.
			Assert.Equal(2, clicks);
		}

		[Fact]
		public void D7_ContinuousStylusDataBecomesPointsAndAJumpOver15StartsALayer()
		{
			FormHarness.Settings()["MinPointDistance"] = 0.5;
			// distances from the last kept point: 20 (new layer), 0.3, 1, 4, 15 (ignored), 20 (new layer), 1
			Open(S(20, 0, 0, 0, 1), S(20.3, 0, 0), S(21, 0, 0), S(25, 0, 0), S(40, 0, 0), S(45, 0, 0), S(46, 0, 0));
			Click("buttonOpenUSB");
			Click("mETRICToolStripMenuItem");
			var colors = new List<Color>();
			// Records the group box colour as each sample arrives, so the check shows it stays red
			// while data flows.
			FtDevice.ContinuousDataReceived += d => colors.Add(Get<GroupBox>("groupBoxContinuosMode").BackColor);
			Click("buttonContinuousStylus");
			Pump(() => colors.Count == 7);
			Assert.Equal("0 1 21; 1 1 25; 2 2 46", Rows(Points(), 3));
			Assert.Equal(4, Grid(form).Rows.Count);
			Assert.Equal(new[] { 21.0, 25, 46 }, Joints().Select(j => j.Vertices[0].X));
			Assert.All(colors, c => Assert.Equal(Color.Red, c));
			// Once the stopwatch stops, the colour returns to the default.
			Pump(() => !Get<Stopwatch>("Stopky").IsRunning);
			Assert.Equal(Control.DefaultBackColor, Get<GroupBox>("groupBoxContinuosMode").BackColor);
			Click("button20");
			Assert.True(Get<Stopwatch>("Stopky").IsRunning && Get<System.Windows.Forms.Timer>("timer2").Enabled);
			Pump(() => !Get<Stopwatch>("Stopky").IsRunning);
			Assert.False(Get<Stopwatch>("Stopky").IsRunning);
		}

		[Fact]
		public void D8_AnExceptionInTheReaderThreadIsLogged()
		{
			Open(S(1, 0, 0, 0, 1));
			Click("buttonOpenUSB");
			// Clears the open lines, so the check below sees only the thread error.
			Log();
			// Throwing in the handler runs on the reader's side, so the form must log it through
			// its ThreadError handling.
			FtDevice.ContinuousDataReceived += d => { throw new InvalidOperationException("reader fault"); };
			Click("buttonContinuousStylus");
			Pump(() => Get<TextBox>("textBoxLog").Text.Length > 0);
			Assert.StartsWith("ThreadError: ", Get<TextBox>("textBoxLog").Text);
			Assert.Contains("System.InvalidOperationException: reader fault", Get<TextBox>("textBoxLog").Text);
		}

		[Fact]
		public void AxisEndsOnlyOnAJumpOver50WithARollChangeOver60()
		{
			// a jump of 60 with a roll change of 60, then a move of 50 with a roll change of 90
			Open(S(10, 0, 0, 0, 1), S(10, 0, 1, 0, 1), S(70, 0, 1, 60, 1), S(70, 0, 51, 150, 1));
			Click("buttonOpenUSB");
			var shown = new List<string>();
			FormHarness.Run(() =>
			{
				// Clicked here, not through Click, whose own answering would close the dialog if it came at once.
				Get<Button>("buttonStylusPollingModeStart").PerformClick();
				// Stops as soon as all rows are in, or as soon as an unexpected dialog appears.
				Pump(() => Axes().Rows.Count == 4 || shown.Count > 0);
			}, (Action<Form>)(f => shown.Add(f.Name)));
			Assert.Equal("*^/A1/S1 /S2 /S3 /S4", string.Join(" ", Axes().Rows.Cast<DataRow>().Select(r => r[1])));
			Assert.Empty(shown);
			Assert.True(FtDevice.IsInStylusPollingMode() && !Get<bool>("PointerOn"));
		}

		[Fact]
		public void ButtonsFollowTheDeviceMode()
		{
			// 50 samples keep each mode supplied with data while its button state is checked.
			Open(Enumerable.Range(0, 50).Select(i => S(i, 0, 0)).ToArray());
			Click("buttonOpenUSB");
			string idle = "buttonClose button1 buttonContinuousModeStart buttonStylusPollingModeStart buttonContinuousStylus";
			Assert.Equal(idle, Enabled());
			Click("buttonContinuousModeStart");
			Assert.Equal("buttonClose button1 buttonContinuousModeStop buttonStylusPollingModeStart buttonContinuousStylus", Enabled());
			Click("buttonContinuousModeStop");
			Assert.Equal(idle, Enabled());
			Click("buttonStylusPollingModeStart");
			Assert.Equal("buttonClose button1 buttonStylusPollingModeStop buttonContinuousStylus", Enabled());
			Click("buttonStylusPollingModeStop");
			Assert.Equal(idle, Enabled());
			Click("buttonContinuousStylus");
			// Continuous stylus is stopped with the continuous mode's stop button.
			Assert.Equal("buttonClose button1 buttonContinuousModeStop buttonContinuousStylus", Enabled());
			Click("buttonContinuousModeStop");
			Assert.Equal(idle, Enabled());
			Click("buttonClose");
			Assert.Equal("buttonOpenUSB buttonOpenSerial", Enabled());
		}
	}
}

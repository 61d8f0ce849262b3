using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using devDept.Eyeshot;
using ObraTix.Polhemus.Fastrak;
using ObraTix.Tools.FastrakApiTestApplication;

/// <summary>
/// Runs FormMain's jobs as a user does, in a fresh working folder, and answers the modal dialogs
/// they open from a UI-thread timer: a file dialog takes the next file name of the answers, another
/// dialog of the program the next Action&lt;Form&gt;, and a message box is read and closed.
/// </summary>
static class FormHarness
{
	public static string Folder;

	[DllImport("libX11.so.6")]
	static extern IntPtr XOpenDisplay(IntPtr name);

	[DllImport("libX11.so.6")]
	static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

	[DllImport("libX11.so.6")]
	static extern int XCloseDisplay(IntPtr display);

	[DllImport("libX11.so.6")]
	static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

	[DllImport("libX11.so.6")]
	static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);

	[DllImport("libX11.so.6")]
	static extern IntPtr XDefaultRootWindow(IntPtr display);

	[DllImport("libXtst.so.6")]
	static extern bool XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, IntPtr delay);

	[DllImport("libX11.so.6")]
	static extern uint XKeysymToKeycode(IntPtr display, IntPtr keysym);

	[DllImport("libX11.so.6")]
	static extern int XFlush(IntPtr display);

	/// <summary>The user presses and releases a key (an X keysym, 0xFFFF Delete) on the control, which takes the focus.</summary>
	public static void PressKey(Control control, int keysym)
	{
		control.Focus();
		Application.DoEvents();
		bool released = false;
		KeyEventHandler up = (s, e) => released = true;
		control.KeyUp += up;
		IntPtr display = XOpenDisplay(IntPtr.Zero);
		uint code = XKeysymToKeycode(display, (IntPtr)keysym);
		XTestFakeKeyEvent(display, code, true, IntPtr.Zero);
		XTestFakeKeyEvent(display, code, false, IntPtr.Zero);
		XFlush(display);
		XCloseDisplay(display);
		Pump(() => released);
		control.KeyUp -= up;
	}

	public static FormMain Open()
	{
		ReleaseDevice();
		SelectedIDsList.IDlist.Clear(); // static: one run of the program starts with it empty
		Folder = Path.Combine(Path.GetTempPath(), "fastrak-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		Directory.SetCurrentDirectory(Folder);
		// The program is started from its folder, where its beep lies.
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "alarm_beep2.wav"), "alarm_beep2.wav");
		var form = new FormMain();
		form.FormClosed += (s, e) => ReleaseDevice();
		form.Show();
		Application.DoEvents();
		// Xvfb has no window manager to make the form active (Form.ActiveForm): give it the input focus,
		// and name it the active window on the root as a window manager does (Mono reads that first;
		// the focus alone moves to the form's controls).
		IntPtr display = XOpenDisplay(IntPtr.Zero);
		XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
		XCloseDisplay(display);
		Activate(form.Handle);
		return form;
	}

	/// <summary>Names the active window on the root (IntPtr.Zero: none of the program's, the user is in another program).</summary>
	public static void Activate(IntPtr window)
	{
		IntPtr display = XOpenDisplay(IntPtr.Zero);
		XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref window, 1);
		XCloseDisplay(display);
		Application.DoEvents();
	}

	/// <summary>
	/// Ends what a form leaves in the static FtDevice as the end of the program would: the connection,
	/// the form's event handlers and the event context, so that no later test gets them.
	/// </summary>
	public static void ReleaseDevice()
	{
		FtDevice.CloseConnection();
		foreach (string name in new[] { "ContinuousDataReceived", "StylusDataReceived", "ThreadError" })
		{
			typeof(FtDevice).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		FtDevice.EventsSynchronizationContext = null;
	}

	/// <summary>A field of a form (its controls and data) or, given a Type, a static field.</summary>
	public static T Get<T>(object owner, string name)
	{
		Type type = owner as Type ?? owner.GetType();
		return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner is Type ? null : owner);
	}

	/// <summary>The program's user settings (Properties.Settings.Default).</summary>
	public static System.Configuration.ApplicationSettingsBase Settings()
	{
		Type settings = typeof(FormMain).Assembly.GetType("ObraTix.Tools.FastrakApiTestApplication.Properties.Settings");
		return (System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null);
	}

	// The form's point table (another by its DataSet field's name), its grid n and its 3D view.
	public static DataTable Table(FormMain form, string name = "ds") => Get<DataSet>(form, name).Tables[0];

	public static DataGridView Grid(FormMain form, int n = 1) => Get<DataGridView>(form, "dataGridView" + n);

	public static SingleViewportLayout View(FormMain form) => Get<SingleViewportLayout>(form, "singleViewportLayout1");

	/// <summary>A number, or a string that holds one, rounded to digits decimals as invariant text (no -0); another value as it is.</summary>
	public static string F(object v, int digits = 3)
	{
		double d;
		return v is double || v is string && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
			? (Math.Round(Convert.ToDouble(v, CultureInfo.InvariantCulture), digits) + 0.0).ToString(CultureInfo.InvariantCulture) : v.ToString();
	}

	/// <summary>The rows of a table as "a b c|...": these columns (by default id, layer, X, Y, Z, Caption), each by F.</summary>
	public static string Rows(DataTable t, params int[] cols) => Rows(3, t, cols);

	public static string Rows(int digits, DataTable t, params int[] cols) =>
		string.Join("|", t.Rows.Cast<DataRow>().Select(r => string.Join(" ", (cols.Length > 0 ? cols : new[] { 0, 1, 2, 3, 4, 8 }).Select(i => F(r[i], digits)))));

	/// <summary>Writes a text file of these lines, each ending in \n, in the working folder; returns its path.</summary>
	public static string Write(string name, params string[] lines)
	{
		string path = Path.Combine(Folder, name);
		File.WriteAllText(path, string.Join("\n", lines) + "\n");
		return path;
	}

	/// <summary>
	/// Writes a point table in the working folder as the program saves it and returns its path: a row is
	/// "layer x y z [caption [az [el [roll]]]]" (a trailing space gives an empty caption), the ids count from first.
	/// </summary>
	public static string PointsXml(string name, params string[] rows) => PointsXml(name, 1, rows);

	public static string PointsXml(string name, int first, params string[] rows)
	{
		var table = new DataTable("Table1");
		foreach (string column in "id layer X Y Z az el roll Caption".Split(' '))
		{
			table.Columns.Add(column);
		}
		foreach (string[] f in rows.Select(r => r.Split(' ')))
		{
			table.Rows.Add(first + table.Rows.Count, f[0], f[1], f[2], f[3], f.Length > 5 ? f[5] : "0", f.Length > 6 ? f[6] : "0", f.Length > 7 ? f[7] : "0", f.Length > 4 ? f[4] : null);
		}
		string path = Path.Combine(Folder, name);
		table.WriteXml(path);
		return path;
	}

	/// <summary>A fresh program that has opened these points (PointsXml, as points.xml) through File &gt; Open XML.</summary>
	public static FormMain OpenPoints(params string[] rows) => OpenPoints(1, rows);

	public static FormMain OpenPoints(int first, params string[] rows)
	{
		FormMain form = Open();
		Click(form, "openXmlToolStripMenuItem", PointsXml("points.xml", first, rows));
		return form;
	}

	/// <summary>
	/// A fresh program whose cylinder rows were recorded by stylus polling: the user connects the device stand-in, starts
	/// polling, presses the stylus button at each of these points ("x y z"), and stops once their rows are in.
	/// </summary>
	public static FormMain OpenCylinders(params string[] points)
	{
		FormMain form = Open();
		Environment.SetEnvironmentVariable("FASTRAK_SAMPLES", Write("samples.txt", points.Select(p => "1 " + p + " 0 0 0 1").ToArray()));
		Get<TabControl>(form, "tabControl1").SelectedIndex = 2;
		Click(form, "buttonOpenUSB");
		Click(form, "buttonStylusPollingModeStart");
		Pump(() => Table(form, "ds2").Rows.Count == points.Length, 2000);
		Click(form, "buttonStylusPollingModeStop");
		Click(form, "buttonClose");
		return form;
	}

	/// <summary>Runs the UI's events until the condition holds or ms milliseconds have passed.</summary>
	public static void Pump(Func<bool> until, int ms = 3000)
	{
		for (Stopwatch watch = Stopwatch.StartNew(); !until() && watch.ElapsedMilliseconds < ms; System.Threading.Thread.Sleep(5))
		{
			Application.DoEvents();
		}
	}

	/// <summary>Clicks a menu item or button of the form by its field name; returns the message boxes shown.</summary>
	public static List<string> Click(FormMain form, string name, params object[] answers)
	{
		object item = Get<object>(form, name);
		return Run(() =>
		{
			if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
			else ((Button)item).PerformClick();
		}, answers);
	}

	public static List<string> Run(Action job, params object[] answers)
	{
		var messages = new List<string>();
		var pending = new Queue<object>(answers);
		var given = new Dictionary<Form, object>();
		var timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			// The newest modal dialog waits for the answer (a message box over a file dialog). A file
			// dialog or message box is answered again on each tick until it closes, as one may not yet
			// take it while it opens; another dialog of the program is given its answer once.
			Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !f.IsDisposed);
			if (dialog == null || given.ContainsKey(dialog) && given[dialog] is Action<Form>)
				return;
			var controls = All(dialog).ToList();
			Button button;
			if (dialog.GetType().Name == "MessageBoxForm")
			{
				if (!given.ContainsKey(dialog))
					messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog));
				given[dialog] = "";
				button = controls.OfType<Button>().FirstOrDefault();
			}
			else if (controls.Any(c => c.GetType().Name == "MWFFileView"))
			{
				ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList && c.GetType() == typeof(ComboBox));
				button = controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
				if (name == null || button == null)
					return;
				if (!given.ContainsKey(dialog))
					given[dialog] = pending.Dequeue();
				name.Text = (string)given[dialog];
			}
			else
			{
				var answer = pending.Count > 0 ? pending.Dequeue() as Action<Form> : null;
				given[dialog] = answer ?? (f => { });
				dialog.BeginInvoke((Action)(() => { if (answer != null) answer(dialog); dialog.Close(); }));
				return;
			}
			// Clicked after the tick returns, so a dialog opened by the click is answered too.
			if (button != null)
				dialog.BeginInvoke((Action)(() => { if (!dialog.IsDisposed && dialog.Visible) button.PerformClick(); }));
		};
		timer.Start();
		try
		{
			job();
			Application.DoEvents();
		}
		finally
		{
			timer.Dispose();
		}
		return messages;
	}

	static IEnumerable<Control> All(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			yield return c;
			foreach (Control d in All(c))
			{
				yield return d;
			}
		}
	}
}

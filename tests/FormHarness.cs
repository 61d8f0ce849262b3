using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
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

	public static FormMain Open()
	{
		ReleaseDevice();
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
		IntPtr window = form.Handle;
		XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref window, 1);
		XCloseDisplay(display);
		Application.DoEvents();
		return form;
	}

	/// <summary>
	/// Ends what a form leaves in the static FtDevice as the end of the program would: the connection,
	/// the form's event handlers and the event context, so that no later test gets them.
	/// </summary>
	public static void ReleaseDevice()
	{
		FtDevice.CloseConnection();
		foreach (string name in new[] { "stylusIntercept", "stylusPollingIntercept", "threadException" })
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
		var answered = new HashSet<Form>();
		var timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
			{
				answered.Add(dialog);
				var controls = All(dialog).ToList();
				Button button;
				if (dialog.GetType().Name == "MessageBoxForm")
				{
					messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog));
					button = controls.OfType<Button>().First();
				}
				else if (controls.Any(c => c.GetType().Name == "MWFFileView"))
				{
					controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList && c.GetType() == typeof(ComboBox)).Text = (string)pending.Dequeue();
					button = controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save");
				}
				else
				{
					var answer = pending.Count > 0 ? pending.Dequeue() as Action<Form> : null;
					dialog.BeginInvoke((Action)(() => { if (answer != null) answer(dialog); dialog.Close(); }));
					continue;
				}
				// Clicked after the tick returns, so a dialog opened by the click is answered too.
				dialog.BeginInvoke((Action)(() => button.PerformClick()));
			}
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

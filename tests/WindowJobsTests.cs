/*
 * Drives the main form's window jobs through its menus with the shared harness. An options dialog
 * changes the minimum point distance, continuous stylus capture must honour it, and exit must
 * persist it. Also covers the about box, the view's grid toggle, the select modes and saving a
 * screenshot.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;

namespace Tests
{
	// The window jobs W1 and W2 of FormMain, through its menus.
	public class WindowJobsTests
	{
		[Fact]
		public void W1_AboutOptionsAndExitKeepTheChangedMinPointDistance()
		{
			ApplicationSettingsBase settings = FormHarness.Settings();
			object old = settings["MinPointDistance"];
			// Starts with stylus samples at X = 20, 21.5 and 23 from the device tests' helpers.
			FormMain form = DeviceJobsTests.Start(DeviceJobsTests.S(20, 0, 0, 0, 1), DeviceJobsTests.S(21.5, 0, 0), DeviceJobsTests.S(23, 0, 0));
			try
			{
				string about = null;
				FormHarness.Click(form, "aboutToolStripMenuItem", (Action<Form>)(f => about = f.GetType().Name + ": " + f.Controls[0].Text));
				Assert.StartsWith("AboutBox: ObraTix.Tools.FastrakApiTestApplication" + Environment.NewLine + "Version 1.0.0.0", about);

				FormHarness.Click(form, "optionsToolStripMenuItem", (Action<Form>)(f =>
				{
					FormHarness.Get<NumericUpDown>(f, "numericUpDownMinPointDistance").Value = 2;
					f.AcceptButton.PerformClick();
				}));
				// Accepting the dialog writes the new distance into the settings object at once,
				// before anything is saved.
				Assert.Equal(2.0, settings["MinPointDistance"]);

				// 1.5 from the first point is too near, 3 is kept
				FormHarness.Click(form, "buttonOpenUSB");
				FormHarness.Click(form, "mETRICToolStripMenuItem");
				FormHarness.Click(form, "buttonContinuousStylus");
				System.Data.DataTable points = (System.Data.DataTable)FormHarness.Grid(form).DataSource;
				FormHarness.Pump(() => points.Rows.Count > 0);
				// The condition never holds, so this pumps for the full limit and gives the later
				// samples time to be recorded or dropped before the count is checked.
				FormHarness.Pump(() => false, 200);
				Assert.Equal(new object[] { 0, 1, 23.0 }, points.Rows.Cast<System.Data.DataRow>().Single().ItemArray.Take(3));
				FormHarness.Click(form, "buttonClose");

				FormHarness.Click(form, "exitToolStripMenuItem");
				Assert.True(form.IsDisposed);
				// Exit must dispose the form and store the settings; reloading rereads them from
				// storage.
				settings.Reload();
				Assert.Equal(2.0, settings["MinPointDistance"]);
			}
			finally
			{
				// Runs even after a failed assertion, closing the form and saving back the earlier
				// distance so later tests see the stored value they expect.
				form.Close();
				settings["MinPointDistance"] = old;
				settings.Save();
			}
		}

		[Fact]
		public void W2_ShowsTheGridSetsTheSelectModesAndSavesAScreenshot()
		{
			FormMain form = FormHarness.Open();
			SingleViewportLayout view = FormHarness.View(form);
			FormHarness.Click(form, "showGridToolStripMenuItem");
			Assert.True(view.Grid.Visible && view.Grid.AutoSize);
			FormHarness.Click(form, "showGridToolStripMenuItem");
			Assert.False(view.Grid.Visible);
			FormHarness.Click(form, "selectByRectToolStripMenuItem");
			Assert.Equal(actionType.SelectVisibleByBox, view.ActionMode);
			FormHarness.Click(form, "selectVisByPickToolStripMenuItem");
			Assert.Equal(actionType.SelectVisibleByPick, view.ActionMode);

			string file = Path.Combine(FormHarness.Folder, "view.png");
			FormHarness.Click(form, "saveScreenShotToolStripMenuItem", file);
			using (Image shot = Image.FromFile(file))
			{
				Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, shot.RawFormat);
				Assert.Equal(view.Size, shot.Size);
			}
			Assert.Equal(1, FormHarness.Get<SaveFileDialog>(form, "saveFileDialog1").FilterIndex);
			form.Close();
		}
	}
}

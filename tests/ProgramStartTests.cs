/*
 * Opens the main form through the shared harness and checks what start-up leaves in place: the
 * view's layers after the first, a wood material, the point table's columns and a subscriber on
 * the device's stylus event. A setting changed before closing must then survive a reload.
 */
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using ObraTix.Polhemus.Fastrak;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;

namespace Tests
{
	public class ProgramStartTests
	{
		[Fact]
		public void StartsLoadsItsSceneAndGridAndSavesSettingsOnClose()
		{
			FormMain form = FormHarness.Open();
			SingleViewportLayout view = FormHarness.View(form);
			Assert.Equal(new[] { "Joints", "Pointer", "Cylinders" }, view.Layers.Skip(1).Select(l => l.Name));
			Assert.True(view.Materials.ContainsKey("Wood"));
			DataTable points = (DataTable)FormHarness.Grid(form).DataSource;
			Assert.Equal("Id layer X Y Z az el roll", string.Join(" ", points.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
			Assert.NotNull(FormHarness.Get<object>(typeof(FtDevice), "StylusDataReceived"));

			ApplicationSettingsBase settings = FormHarness.Settings();
			settings["MinPointDistance"] = 0.75;
			form.Close();
			// Reload rereads the stored values, so the check passes only if closing the form saved
			// the changed distance.
			settings.Reload();
			Assert.Equal(0.75, settings["MinPointDistance"]);
		}
	}
}

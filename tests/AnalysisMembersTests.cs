using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;

namespace Tests
{
	public class AnalysisMembersTests
	{
		[Fact]
		public void AllAsymmetriesSelectsTheFarthestAndNearestPointOfTheCutAndLogsTheirRatio()
		{
			// Centre (0.5, -0.5): row 2 lies farthest (sqrt 110.5), row 4 nearest (sqrt 30.5).
			FormMain form = FormHarness.OpenPoints(0, "1 50 50 20 Stem", "201 -9 0 20 Cut", "201 11 0 20 Cut", "201 0 -7 20 Cut", "201 0 5 20 Cut");

			FormHarness.Click(form, "allAssymetriesToolStripMenuItem");

			Assert.Equal(new[] { 2, 4 }, FormHarness.Grid(form).SelectedRows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells[0].Value)).OrderBy(i => i));
			Assert.Contains("ratio " + Math.Sqrt(110.5 / 30.5).ToString("0.00"), FormHarness.Get<TextBox>(form, "textBoxLog").Text);
			form.Close();
		}

		[Fact]
		public void CutNorthEastSouthWestAddsTheFourVerticalSidesOfTheStemSurfaceAsLayers()
		{
			// Three octagonal stem rings of radius 10 at heights 10, 20 and 30 around the Z axis;
			// create mesh 2 joins them into surface, whose flat faces the cuts meet at 10 cos 22.5°.
			FormMain form = FormHarness.OpenPoints(0, Enumerable.Range(0, 24).Select(i => (1 + i / 8) + " "
				+ 10 * Math.Cos((22.5 + 45 * i) * Math.PI / 180) + " " + 10 * Math.Sin((22.5 + 45 * i) * Math.PI / 180) + " " + (10 + 10 * (i / 8)) + " Stem").ToArray());
			FormHarness.Click(form, "createMesh2ToolStripMenuItem");

			FormHarness.Click(form, "cutNorthEastSouthWestToolStripMenuItem");

			DataTable table = FormHarness.Table(form);
			double r = 10 * Math.Cos(Math.PI / 8);
			var sides = new[] { Tuple.Create("North", 0.0, r), Tuple.Create("East", r, 0.0), Tuple.Create("South", 0.0, -r), Tuple.Create("West", -r, 0.0) };
			for (int d = 0; d < 4; d++)
			{
				var rows = table.Rows.Cast<DataRow>().Where(row => Convert.ToInt32(row[1]) == 301 + d).ToList();
				// Sampled every 0.5 from the bottom ring to the top one.
				Assert.Equal(Enumerable.Range(0, 41).Select(i => 10 + 0.5 * i), rows.Select(row => Math.Round(Convert.ToDouble(row[4]), 9)).OrderBy(z => z));
				Assert.All(rows, row =>
				{
					Assert.Equal(sides[d].Item1, row[8].ToString());
					Assert.Equal(sides[d].Item2, Convert.ToDouble(row[2]), 9);
					Assert.Equal(sides[d].Item3, Convert.ToDouble(row[3]), 9);
				});
			}
			Assert.Equal(24 + 4 * 41, table.Rows.Count);
			form.Close();
		}

		[Fact]
		public void CreateMeshTriangulatesRingsOfCocircularPointsWithoutOverlapAndLeavesItInSurface()
		{
			// Three regular octagons of radius 10, 7 and 3.5 at Z 0: 24 points, 8 on the hull, so 2 * 24 - 2 - 8 = 38
			// triangles that cover the outer octagon, 2 sqrt(2) 100 = 282.84.
			double[] radius = { 10, 7, 3.5 };
			FormMain form = FormHarness.OpenPoints(0, Enumerable.Range(0, 24).Select(i => "1 " + radius[i / 8] * Math.Cos(i * Math.PI / 4)
				+ " " + radius[i / 8] * Math.Sin(i * Math.PI / 4) + " 0 ").ToArray());

			FormHarness.Click(form, "createMeshToolStripMenuItem");
			var messages = FormHarness.Click(form, "meshSurfaceToolStripMenuItem");

			Mesh mesh = FormHarness.View(form).Entities.OfType<Mesh>().Single();
			Assert.Equal(38, mesh.Triangles.Length);
			Assert.Equal(new[] { "surface: 282.84, volume:0.00" }, messages);
			form.Close();
		}
	}
}

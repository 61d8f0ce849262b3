using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;
using static FormHarness;

namespace Tests
{
	// The point-data jobs P1..P10 of JOBS.md, run through FormMain's menu items, buttons and grids.
	public class PointJobsTests
	{
		// The rows a user saved before: layer, X, Y, Z, Caption (ids 1 to 4).
		static readonly string[] Saved = { "1 0 0 10 Stem", "1 2 0 10 Stem", "2 0 2 5 point", "2 2 2 5 point" };

		static string Ids(SingleViewportLayout view, Func<Entity, bool> which) =>
			string.Join(" ", view.Entities.Where(which).Select(e => e.EntityData.GetType().GetField("id").GetValue(e.EntityData)));

		static string Xyz(Entity e) => string.Join(" ", e.Vertices.Select(p => F(p.X) + " " + F(p.Y) + " " + F(p.Z)));

		// A user's click on a control (its Click handlers run); Select clicks rows of a grid.
		static void UserClick(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

		static void Select(DataGridView grid, params int[] rows)
		{
			UserClick(grid);
			grid.ClearSelection();
			foreach (int r in rows)
				grid.Rows[r].Selected = true;
			Application.DoEvents();
		}

		static void DeleteKey(DataGridView grid) => PressKey(grid, 0xFFFF);

		static void Call(FormMain form, string handler, params object[] args) =>
			typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

		// Cylinder rows as a user gets them: four axis points recorded by stylus polling on the device, or the same
		// imported from XML and merged in a session that never polled.
		static FormMain Cylinders(bool polled = false)
		{
			if (polled)
				return OpenCylinders("0 0 0", "0 0 10", "0 0 20", "0 0 30");
			FormMain form = FormHarness.Open();
			FormHarness.Click(form, "importCylindersXmlToolStripMenuItem", CylindersXml("cylinders.xml", "*^/A1/S1 0 0 0", "/S2 0 0 10", "/S3 0 0 20", "/S4 0 0 30"));
			FormHarness.Click(form, "button9");
			return form;
		}

		// A cylinders file as the cylinder table is saved: rows of "type x y z", diameter 4.
		static string CylindersXml(string name, params string[] rows)
		{
			var t = new DataTable("Table1");
			foreach (string column in "id Topo X Y Z az el roll diameter code1 code2".Split(' '))
				t.Columns.Add(column);
			foreach (string[] r in rows.Select(r => r.Split(' ')))
				t.Rows.Add(9, r[0], r[1], r[2], r[3], 0, 0, 0, 4, "", "");
			string path = Path.Combine(FormHarness.Folder, name);
			t.WriteXml(path);
			return path;
		}

		[Fact]
		public void SavedPointsOpenAgainIntoGridAndView()
		{
			FormMain form = OpenPoints(Saved);
			string path = Path.Combine(FormHarness.Folder, "points.xml");
			Assert.Equal("1 1 0 0 10 Stem|2 1 2 0 10 Stem|3 2 0 2 5 point|4 2 2 2 5 point", Rows(Table(form)));
			Assert.Equal(5, Grid(form).RowCount);
			Assert.Equal("1 2 3 4", Ids(View(form), e => e is Joint));
			Assert.Equal(path, form.Text);

			string saved = Path.Combine(FormHarness.Folder, "saved.xml");
			Table(form).Rows[1][2] = 7.5;
			FormHarness.Click(form, "saveDataToXmlToolStripMenuItem", saved);
			FormHarness.Click(form, "openXmlToolStripMenuItem", saved);
			Assert.Equal("1 1 0 0 10 Stem|2 1 7.5 0 10 Stem|3 2 0 2 5 point|4 2 2 2 5 point", Rows(Table(form)));
			Assert.Equal("7.5 0 10", Xyz(View(form).Entities[1]));

			// A file without captions, then the saved one opened while a cell of the grid is being edited.
			FormHarness.Click(form, "openXmlToolStripMenuItem", PointsXml("plain.xml", "1 0 0 1", "1 1 0 1"));
			Assert.Equal(8, Grid(form).ColumnCount);
			Grid(form).CurrentCell = Grid(form).Rows[1].Cells[2];
			Grid(form).BeginEdit(false);
			FormHarness.Click(form, "openXmlToolStripMenuItem", saved);
			Assert.Equal(9, Grid(form).ColumnCount);
			Assert.Equal("Stem Stem point point ", string.Join(" ", Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[8].Value)));
			form.Close();
		}

		[Fact]
		public void AppendedPointsAreFittedOnTheReferencePointsAndMerged()
		{
			FormMain form = OpenPoints(Saved);
			FormHarness.Click(form, "appendPointsXmlToolStripMenuItem", PointsXml("scan2.xml", "5 11 12 15 point", "5 13 12 15 point", "5 20 20 20 Stem"));
			DataTable appended = form.apendingDS.Tables[0];
			Assert.Equal("5 5 11 12 15 point|6 5 13 12 15 point|7 5 20 20 20 Stem", Rows(appended));
			Assert.Equal("1 2 3 4 5 6 7", Ids(View(form), e => e is Joint));

			// The "point" centroids (1, 2, 5) and (12, 12, 15): the scan moves by (-11, -10, -10).
			FormHarness.Click(form, "findBestFitOfPointsToolStripMenuItem");
			Assert.Equal("5 5 0 2 5 point|6 5 2 2 5 point|7 5 9 10 10 Stem", Rows(form.apendingDS.Tables[0]));
			Assert.Equal("9 10 10", Xyz(View(form).Entities[6]));

			FormHarness.Click(form, "button9");
			Assert.Equal(7, Table(form).Rows.Count);
			Assert.Equal("7 5 9 10 10 Stem", Rows(Table(form)).Split('|')[6]);
			Assert.Equal(7, View(form).Entities.Count);

			// A disk text file of x y z az el roll lines (any of comma, space, tab) goes to layer 99.
			FormHarness.Click(form, "importTxtDiskToolStripMenuItem", Write("disk.txt", "1 2 3 10 20 30", "4,5,6\t40,50,60"));
			Assert.Equal("8 99 1 2 3 10 20 30|9 99 4 5 6 40 50 60", Rows(form.apendingDS.Tables[0], 0, 1, 2, 3, 4, 5, 6, 7));
			FormHarness.Click(form, "button9");
			Assert.Equal("1 2 3 4 5 6 7 8 9", Ids(View(form), e => e is Joint));
			form.Close();
		}

		[Fact]
		public void ColouredPointsFromTextAreDrawn()
		{
			FormMain form = FormHarness.Open();
			FormHarness.Click(form, "importPointsFromTxtToolStripMenuItem", Write("coloured.txt", "1,2,3,255,0,0", "4 5 6 0 128 255"));
			Assert.Equal(new[] { "1 2 3", "4 5 6" }, View(form).Entities.OfType<Joint>().Select(Xyz));
			PointRGB[] points = FormHarness.Get<PointRGB[]>(typeof(FormMain), "coloredPoints");
			Assert.Equal(new[] { 255, 0, 0, 0, 128, 255 }, points.SelectMany(p => new int[] { p.Color.R, p.Color.G, p.Color.B }));
			form.Close();
		}

		[Fact]
		public void DisksArePlacedOnTheChosenRing()
		{
			// Ring 1 is centred on (10, 20, 30) and tilted: its point left of the centre lies 3 up
			// and 4 out, so the disks are turned by asin(0.6) about Y.
			FormMain form = OpenPoints("1 6 20 33 Stem", "1 14 20 27 Stem", "1 10 25 30 Stem", "1 10 15 30 Stem", "2 0 0 0 Stem");
			// Columns: n, t, sensor, disk, x, y, z, q, lateral flag; a Windows text file. Sensor 1
			// points lie along (0.6, 0.8) around the origin: turned onto +Y, scaled by 1/0.14, and
			// shifted so that the last sensor (3) sits at the ring centre.
			string disks = Write("disks.txt", "n\tt\tsensor\tdisk\tx\ty\tz\tq\tflag\r", "1\t0\t1\t1\t-0.042\t-0.056\t0.5\t0\t0\r",
				"2\t0\t1\t1\t0.042\t0.056\t0.5\t0\t1\r", "3\t0\t3\t2\t0.112\t-0.084\t0.5\t0\t0\r");
			Action<Form> ring1 = d =>
			{
				d.Controls.OfType<ComboBox>().Single().SelectedItem = 1;
				d.Controls.OfType<Button>().Single().PerformClick();
			};
			FormHarness.Click(form, "openDisksToolStripMenuItem", disks, ring1);
			Assert.Equal("6 101 9.2 19.5 30.6 Disk|7 101 9.2 20.5 30.6 Disk|8 102 10 20 30 Disk", string.Join("|", Rows(Table(form)).Split('|').Skip(5)));
			Assert.Equal(8, View(form).Entities.Count);
			form.Close();
		}

		[Fact]
		public void SelectedRowsAreTaggedReferenceClearedOrCamera()
		{
			FormMain form = OpenPoints(Saved);
			Select(Grid(form), 0, 2);
			FormHarness.Click(form, "referenceToolStripMenuItem");
			Assert.Equal("Reference Stem Reference point", Rows(Table(form), 8).Replace('|', ' '));
			Select(Grid(form), 0);
			FormHarness.Click(form, "toolStripMenuItem11");
			Select(Grid(form), 3);
			FormHarness.Click(form, "cameraToolStripMenuItem1");
			Assert.Equal("|Stem|Reference|Camera", Rows(Table(form), 8));
			form.Close();
		}

		[Fact]
		public void OnlyTheSelectedRowsLayerOrAllLayersAreShown()
		{
			FormMain form = OpenPoints(Saved);
			Select(Grid(form), 2);
			FormHarness.Click(form, "onlyThisLayerToolStripMenuItem");
			Assert.Equal("3 4", Ids(View(form), e => e.Visible));
			FormHarness.Click(form, "showAllLayersToolStripMenuItem");
			Assert.Equal("1 2 3 4", Ids(View(form), e => e.Visible));
			form.Close();
		}

		[Fact]
		public void SelectionFollowsBetweenPointGridAndView()
		{
			FormMain form = OpenPoints(Saved);
			SingleViewportLayout view = View(form);
			Select(Grid(form), 1);
			Assert.Equal("2", Ids(view, e => e.Selected));
			Select(Grid(form), 3);
			Assert.Equal("4", Ids(view, e => e.Selected));

			// Picked in the view (the stand-in has no picking: entities are selected as a pick does).
			UserClick(view);
			view.Entities.ClearSelection();
			view.Entities[0].Selected = view.Entities[2].Selected = true;
			Call(form, "singleViewportLayout1_SelectionChanged", view, EventArgs.Empty);
			Assert.Equal(new[] { 0, 2 }, Grid(form).SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));

			// An appended point has no row in the grid.
			FormHarness.Click(form, "appendPointsXmlToolStripMenuItem", PointsXml("scan2.xml", "5 1 1 1 point"));
			view.Entities.ClearSelection();
			view.Entities.Last().Selected = true;
			Assert.Equal(new[] { "Was not found." }, Run(() => Call(form, "singleViewportLayout1_SelectionChanged", view, EventArgs.Empty)));
			form.Close();
		}

		// The grid as the program leaves it, after stylus polling or after an import and merge.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void SelectionFollowsBetweenCylinderGridAndView(bool polled)
		{
			FormMain form = Cylinders(polled);
			SingleViewportLayout view = View(form);
			Assert.Equal("1 *^/A1/S1 0 0 0|2 /S2 0 0 10|3 /S3 0 0 20|4 /S4 0 0 30", Rows(Table(form, "ds2"), 0, 1, 2, 3, 4));
			// The table's rows and the new-row line.
			Assert.Equal(5, Grid(form, 2).Rows.Count);
			Assert.Equal("1 2 3", Ids(view, e => e is Bar));
			// Appended axes of single points are drawn as joints that carry no segment data.
			FormHarness.Click(form, "importCylindersXmlToolStripMenuItem", CylindersXml("axes.xml", "A 5 5 0", "A 5 5 1"));
			Assert.Equal(2, view.Entities.OfType<Joint>().Count());
			Select(Grid(form, 2), 1);
			Assert.Equal("2", Ids(view, e => e.Selected));

			UserClick(view);
			view.Entities.ClearSelection();
			view.Entities[0].Selected = true;
			Call(form, "singleViewportLayout1_SelectionChanged", view, EventArgs.Empty);
			Assert.Equal(new[] { 0 }, Grid(form, 2).SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
			form.Close();
		}

		[Fact]
		public void SelectedPointsTurnAboutTheirTopLayerCentre()
		{
			FormMain form = OpenPoints(Saved);
			// Rows 1 and 3: the centre is (0, 2, 5) of layer 2; row 1 at (0, -2, 5) from it turns by
			// 0.1 about X.
			FormHarness.Get<TabControl>(form, "tabControl1").SelectedIndex = 3;
			Select(Grid(form), 0, 2);
			FormHarness.Click(form, "button3");
			double c = Math.Cos(0.1), s = Math.Sin(0.1);
			Assert.Equal("1 1 0 " + F(2 - 2 * c - 5 * s) + " " + F(5 - 2 * s + 5 * c) + " Stem|3 2 0 2 5 point", Rows(Table(form)).Split('|')[0] + "|" + Rows(Table(form)).Split('|')[2]);
			// The Y buttons turn about Y: button5 by -0.1.
			Select(Grid(form), 1, 3);
			FormHarness.Click(form, "button5");
			Assert.Equal("2 1 " + F(2 - 5 * s) + " 0 " + F(5 + 5 * c) + " Stem", Rows(Table(form)).Split('|')[1]);
			Assert.Equal(F(5 + 5 * c), F(View(form).Entities[1].Vertices[0].Z));
			form.Close();
		}

		[Fact]
		public void CylinderRowsTurnAboutTheOriginAndAppendedAxesAboutTheirStart()
		{
			FormMain form = Cylinders();
			FormHarness.Get<TabControl>(form, "tabControl1").SelectedIndex = 3;
			Select(Grid(form, 2), 1);
			FormHarness.Click(form, "button4");
			Assert.Equal("2 0 " + F(10 * Math.Sin(0.1)) + " " + F(10 * Math.Cos(0.1)), Rows(Table(form, "ds2"), 0, 2, 3, 4).Split('|')[1]);

			// Appended axes turn about their first row and are drawn over the cylinders.
			FormHarness.Click(form, "importCylindersXmlToolStripMenuItem", CylindersXml("axes.xml", "A 0 0 0", "S 1 0 0", "S 2 0 0"));
			FormHarness.Get<NumericUpDown>(form, "numericUpDown3").Value = 0.5m;
			FormHarness.Click(form, "button8");
			double c = Math.Cos(0.5), s = Math.Sin(0.5);
			Assert.Equal("0 0 0|" + F(c) + " " + F(s) + " 0|" + F(2 * c) + " " + F(2 * s) + " 0", Rows(form.apendingDS.Tables[0], 2, 3, 4));
			Assert.Equal("1 2 3 5 6", Ids(View(form), e => e is Bar));
			Assert.Equal(F(c) + " " + F(s) + " 0 " + F(2 * c) + " " + F(2 * s) + " 0", Xyz(View(form).Entities.Last()));
			form.Close();
		}

		[Fact]
		public void AppendedPointsMainTableAndMeshesAreMovedAndTurned()
		{
			FormMain form = OpenPoints(Saved);
			// Before anything is appended the buttons move nothing.
			FormHarness.Get<TabControl>(form, "tabControl1").SelectedIndex = 3;
			FormHarness.Click(form, "button8");
			FormHarness.Click(form, "button19");
			FormHarness.Click(form, "appendPointsXmlToolStripMenuItem", PointsXml("scan2.xml", "5 1 1 1 point", "5 2 1 1 point"));
			FormHarness.Get<NumericUpDown>(form, "numericUpDown4").Value = 2;
			FormHarness.Click(form, "button19");
			FormHarness.Click(form, "button10");
			Assert.Equal("3 1 -1|4 1 -1", Rows(form.apendingDS.Tables[0], 2, 3, 4));
			Assert.Equal("4 1 -1", Xyz(View(form).Entities[5]));
			// Turned about its first row by 0.5 about Z.
			FormHarness.Get<NumericUpDown>(form, "numericUpDown3").Value = 0.5m;
			FormHarness.Click(form, "button8");
			Assert.Equal("3 1 -1|" + F(3 + Math.Cos(0.5)) + " " + F(1 + Math.Sin(0.5)) + " -1", Rows(form.apendingDS.Tables[0], 2, 3, 4));

			FormHarness.Get<CheckBox>(form, "checkBox1").Checked = true;
			FormHarness.Click(form, "button15");
			Assert.Equal("0 -2 10|2 -2 10|0 0 5|2 0 5", Rows(Table(form), 2, 3, 4));

			FormHarness.Click(form, "importModelToolStripMenuItem", Write("model.obj", "v 0 0 0", "v 1 0 0", "v 0 1 0", "f 1 2 3"));
			FormHarness.Get<CheckBox>(form, "ObjectCheckbox").Checked = true;
			FormHarness.Click(form, "button11");
			FormHarness.Get<NumericUpDown>(form, "numericUpDown3").Value = (decimal)Math.Round(Math.PI / 2, 3);
			FormHarness.Click(form, "button12");
			Mesh mesh = View(form).Entities.OfType<Mesh>().Single();
			Assert.Equal("0 2 0 1 2 0 0 2 -1", Xyz(mesh));
			form.Close();
		}

		[Fact]
		public void OrganizeTableNumbersStemLayersFromTheTop()
		{
			// A Reference point in stem layer 4 stays with that layer, once.
			FormMain form = OpenPoints("4 0 0 1 Stem", "2 0 0 9 point", "8 0 0 5 Stem", "4 1 1 1 Reference", "4 1 0 1 Stem");
			FormHarness.Click(form, "organizeTableToolStripMenuItem");
			Assert.Equal("1 1 0 0 5 Stem|2 2 0 0 1 Stem|3 2 1 1 1 Reference|4 2 1 0 1 Stem|5 3 0 0 9 point", Rows(Table(form)));
			form.Close();
		}

		[Fact]
		public void InterpolationAddsStemRowsAtWholeX()
		{
			FormMain form = OpenPoints(Saved);
			// From (2, 0, 10) to (0, 2, 5): X = 2 and X = 1.
			Select(Grid(form), 1, 2);
			FormHarness.Click(form, "interpolateToolStripMenuItem");
			Assert.Equal("5 9 2 0 10 Stem|6 9 1 1 7.5 Stem", string.Join("|", Rows(Table(form)).Split('|').Skip(4)));
			Assert.Equal(3, View(form).Entities.Count(e => e.EntityData == null));
			form.Close();
		}

		static readonly string[] Stem =
		{
			"1 11 0 10 Stem", "1 9 0 10 Stem", "1 10 1 10 Vertical", "1 10 -1 10 Stem", "2 11 1 2 Stem", "2 9 -1 2 Stem",
			"3 5 5 0 Stem", "3 3 3 0 Stem", "3 4 4 1 point",
		};

		[Fact]
		public void PolarAnglesAreTakenClockwiseFromNorthAroundEachBandCentre()
		{
			// Bands between the tops of successive stem layers: [2, 10] (rows 1-6, centre (10, 0)), then
			// down to the lowest point [0, 2] (Stem rows 5-8, centre (7, 2)); rows 5 and 6 on the
			// boundary keep the later angle, the "point" row keeps its az.
			FormMain form = OpenPoints(Stem);
			FormHarness.Click(form, "calculatePolarCoordinateToolStripMenuItem");
			Assert.Equal("1 90|2 270|3 0|4 180|5 104.036|6 146.31|7 326.31|8 284.036|9 0", Rows(Table(form), 0, 5));
			form.Close();
		}

		[Fact]
		public void PolarBatchWritesTheAnglesOfEachTreeFile()
		{
			FormMain form = FormHarness.Open();
			string tree = @"c:\temp\MyWork\digit\Chiba\out\tree";
			PointsXml(tree + "3N_points.xml", Stem.Take(4).Concat(new[] { "2 10 0 0 Stem" }).ToArray());
			FormHarness.Click(form, "macroToolStripMenuItem1");
			var result = new DataSet();
			result.ReadXml(tree + "3N_pointsAzim.xml");
			Assert.Equal("1 90|2 270|3 0|4 180|5 0", Rows(result.Tables[0], 0, 5));
			Assert.Equal(new[] { tree + "3N_pointsAzim.xml" }, Directory.GetFiles(".", "*Azim.xml").Select(Path.GetFileName));
			form.Close();
		}

		[Fact]
		public void DeletedRowsLeaveTablesAndView()
		{
			FormMain form = OpenPoints(Saved);
			Select(Grid(form), 1);
			DeleteKey(Grid(form));
			Assert.Equal("1 3 4", Ids(View(form), e => true));
			Assert.Equal("1 3 4", Rows(Table(form), 0).Replace('|', ' '));
			form.Close();

			form = Cylinders();
			FormHarness.Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			Select(Grid(form, 2), 0);
			DeleteKey(Grid(form, 2));
			Assert.Equal("2 3 4", Rows(Table(form, "ds2"), 0).Replace('|', ' '));
			Assert.Equal("2 3", Ids(View(form), e => e is Bar));
			Select(Grid(form, 2), 2);
			FormHarness.Click(form, "deleteToolStripMenuItem1");
			Assert.Equal("2 3", Rows(Table(form, "ds2"), 0).Replace('|', ' '));
			Assert.Equal("2", Ids(View(form), e => e is Bar));
			FormHarness.Click(form, "emptyfileToolStripMenuItem");
			Assert.Equal(0, Table(form, "ds2").Rows.Count);
			form.Close();
		}
	}
}

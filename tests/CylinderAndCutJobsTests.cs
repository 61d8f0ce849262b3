using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;
using static FormHarness;

namespace Tests
{
	// Cylinder jobs (C1-C3), cuts (M3) and surface measures (M5), run from FormMain's menus on files
	// a user has.
	public class CylinderAndCutJobsTests
	{
		const string Pfd = "Topo\tX\tY\tZ\taz\tel\troll\tdiameter\tcode1\tcode2";

		static string Read(string name) => File.ReadAllText(Path.Combine(FormHarness.Folder, name)).Replace("\r", "");

		static string Bars(FormMain form) => string.Join("|", View(form).Entities.OfType<Bar>().Select(b => string.Join(" ", b.Vertices.Select(p => F(p.X, 4) + "," + F(p.Y, 4) + "," + F(p.Z, 4)))));

		// Rows of a PFD file imported and merged into the cylinder table, in a session that never polled.
		static FormMain Axes(params string[] rows)
		{
			FormMain form = FormHarness.Open();
			FormHarness.Click(form, "importPfdToolStripMenuItem", Write("axes.pfd", new[] { Pfd }.Concat(rows).ToArray()));
			FormHarness.Click(form, "button9");
			return form;
		}

		static void Select(FormMain form, params int[] rows)
		{
			DataGridView grid = Grid(form, 2);
			grid.ClearSelection();
			foreach (int row in rows)
				grid.Rows[row].Selected = true;
		}

		// A closed triangular prism (legs 80 and 60) from Z 0 to 45, with vertex levels at the cut
		// heights 20, 30 and 40.
		static string Prism(string name, params int[] heights)
		{
			var lines = new List<string>();
			foreach (int z in heights.Length > 0 ? heights : new[] { 0, 20, 30, 40, 45 })
				lines.Add("v 0 0 " + z + "\nv 80 0 " + z + "\nv 0 60 " + z);
			for (int a = 1; a <= 12; a++)
			{
				int b = a % 3 == 0 ? a - 2 : a + 1;
				lines.Add("f " + a + " " + b + " " + (b + 3) + "\nf " + a + " " + (b + 3) + " " + (a + 3));
			}
			return Write(name, lines.Concat(new[] { "f 1 3 2", "f 13 14 15" }).ToArray());
		}

		// Each cut of the prism: height, area 2400, perimeter 240, circularity 4π·2400/240² = π/6
		// and the Feret angle of the hypotenuse (-80, 60): 180 - atan(80/60) = 126.8699°.
		static readonly string TriangleCut = "\t2400\t240\t" + Math.PI / 6 + "\t" + (180 - Math.Atan2(80, 60) * 180 / Math.PI);

		[Fact]
		public void C1_ImportedPfdAndXmlAxesAreAppendedAboveTheHighestIdAndMerged()
		{
			FormMain form = FormHarness.Open();
			// A Windows text file, which the import leaves free.
			string pfd = Write("axes.pfd", Pfd + "\r", "*^/A1/S1\t0\t0\t0\t0\t0\t0\t4\t2006\t\r", "/S2\t0\t0\t-30\t0\t0\t0\t4\t2006\t\r", "/S3\t0\t5\t-40\t0\t0\t0\t3\t2007\t\r");
			FormHarness.Click(form, "importPfdToolStripMenuItem", pfd);
			new FileStream(pfd, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
			Assert.Equal("1 *^/A1/S1 0 4 2006 |2 /S2 -30 4 2006 |3 /S3 -40 3 2007 ", Rows(4, form.apendingDS.Tables[0], 0, 1, 4, 8, 9, 10));
			Assert.Equal("0,0,0 0,0,-30|0,0,-30 0,5,-40", Bars(form));
			FormHarness.Click(form, "button9");
			Assert.Equal(3, Table(form, "ds2").Rows.Count);

			// A saved cylinder table, in a session that never polled too: its own ids are replaced by ids above the highest one (3).
			string xml = Write("axes.xml", "<NewDataSet><Table1><id>9</id><Topo>*^/A2/S1</Topo><X>10</X><Y>0</Y><Z>-10</Z><az>0</az><el>0</el><roll>0</roll><diameter>1</diameter><code1>2008</code1><code2 /></Table1>"
				+ "<Table1><id>9</id><Topo>/S2</Topo><X>20</X><Y>0</Y><Z>-10</Z><az>0</az><el>0</el><roll>0</roll><diameter>1</diameter><code1>2008</code1><code2 /></Table1></NewDataSet>");
			FormMain fresh = FormHarness.Open();
			FormHarness.Click(fresh, "importCylindersXmlToolStripMenuItem", xml);
			Assert.Equal("1 *^/A2/S1 10 1|2 /S2 20 1", Rows(4, fresh.apendingDS.Tables[0], 0, 1, 2, 8));
			fresh.Close();
			FormHarness.Click(form, "importCylindersXmlToolStripMenuItem", xml);
			Assert.Equal("4 *^/A2/S1 10 1|5 /S2 20 1", Rows(4, form.apendingDS.Tables[0], 0, 1, 2, 8));
			Assert.Equal("0,0,0 0,0,-30|0,0,-30 0,5,-40|10,0,-10 20,0,-10", Bars(form));
			FormHarness.Click(form, "button9");
			Assert.Equal("1 2 3 4 5", Rows(4, Table(form, "ds2"), 0).Replace('|', ' '));
			form.Close();
		}

		[Fact]
		public void C2_DiameterRecordAndYearFiltersShowTheMatchingCylindersAndRemoveDropsThinRows()
		{
			FormMain form = Axes("*^/A1/S1\t0\t0\t0\t0\t0\t0\t4\t2006\t", "/S2\t0\t0\t-30\t0\t0\t0\t4\t2006\t",
				"*^/A2/S1\t10\t0\t-10\t0\t0\t0\t1\t2007\t", "/S2\t20\t0\t-10\t0\t0\t0\t1\t2007\t",
				"*^/A3/S1\t30\t0\t0\t0\t0\t0\t0.5\t2006\t", "/S2\t30\t0\t-5\t0\t0\t0\t0.6\t2006\t");
			string a1 = "0,0,0 0,0,-30", a2 = "10,0,-10 20,0,-10";
			Assert.Equal(a1 + "|" + a2 + "|30,0,0 30,0,-5", Bars(form));
			// A segment takes the diameter of its end row; a diameter equal to the minimum passes.
			FormHarness.Get<NumericUpDown>(form, "numericUpDown2").Value = 1;
			Assert.Equal(a1 + "|" + a2, Bars(form));
			Select(form, 2);
			FormHarness.Click(form, "onlySelectedRecordsToolStripMenuItem");
			Assert.Equal(a2, Bars(form));
			FormHarness.Click(form, "allPointsToolStripMenuItem");
			Assert.Equal(3, View(form).Entities.OfType<Bar>().Count());

			// Remove takes rows up to 0.5 (as the program starts), then up to 0.7: the end row of A2
			// then joins the end row of A3 in one segment.
			FormMain.diameterToRemove = 0.5;
			Assert.Equal(new[] { "1" }, FormHarness.Click(form, "removeToolStripMenuItem"));
			Assert.Equal(a1 + "|" + a2 + "|20,0,-10 30,0,-5", Bars(form));
			Assert.Equal(new[] { "1" }, FormHarness.Click(form, "removeToolStripMenuItem"));
			Assert.Equal("4 4 1 1", Rows(4, Table(form, "ds2"), 8).Replace('|', ' '));

			// Year views (2007, 2008, 2005) scale the diameters by 0.8 (2005 does not) and show the
			// years before theirs.
			FormHarness.Click(form, "toolStripMenuItem15");
			Assert.Equal(a1, Bars(form));
			FormHarness.Click(form, "toolStripMenuItem14");
			Assert.Equal(a1 + "|" + a2, Bars(form));
			FormHarness.Click(form, "toolStripMenuItem17");
			Assert.Equal("", Bars(form));
			Assert.Equal("2.56 2.56 0.64 0.64", Rows(4, Table(form, "ds2"), 8).Replace('|', ' '));
			form.Close();
		}

		[Fact]
		public void C2_CutStartReportsVolumeAndLengthOfTheCylindersInEachHeightBand()
		{
			FormMain form = Axes("*^/A1/S1\t0\t0\t0\t0\t0\t0\t4\t2006\t", "/S2\t0\t0\t-30\t0\t0\t0\t4\t2006\t",
				"*^/A2/S1\t10\t0\t-10\t0\t0\t0\t1\t2006\t", "/S2\t20\t0\t-10\t0\t0\t0\t1\t2006\t");
			List<string> bands = FormHarness.Click(form, "cutStartToolStripMenuItem");
			Assert.Equal(10, bands.Count);
			// A 50-sided cylinder of radius r and height h holds 25 r² sin(7.2°) h; its length is the
			// diagonal of its box, about 2r by 2r by h.
			Func<double, double, double> volume = (r, h) => 25 * r * r * Math.Sin(2 * Math.PI / 50) * h;
			Func<double, double, double> length = (r, h) => Math.Sqrt(8 * r * r + h * h);
			double[][] expected =
			{
				new[] { -20, 0, volume(2, 20) + volume(0.5, 10), length(2, 20) + length(0.5, 10) },
				new[] { -40, -20, volume(2, 10), length(2, 10) },
			};
			for (int i = 0; i < 10; i++)
			{
				string[] f = bands[i].Split(new[] { ", ", " :", "; length: " }, StringSplitOptions.None);
				double[] e = i < 2 ? expected[i] : new double[] { -20 * i - 20, -20 * i, 0, 0 };
				Assert.Equal(e[0] + " " + e[1], f[0] + " " + f[1]);
				Assert.Equal(e[2], double.Parse(f[2]), 6);
				Assert.Equal(e[3], double.Parse(f[3]), 2);
			}
			form.Close();
		}

		static double[][] Xyz(DataTable t) => t.Rows.Cast<DataRow>().Select(r => new[] { (double)r[2], (double)r[3], (double)r[4] }).ToArray();

		static string Xyz(IEnumerable<double[]> rows) => string.Join("|", rows.Select(p => F(p[0], 4) + " " + F(p[1], 4) + " " + F(p[2], 4)));

		// The grid as the program leaves it, after stylus polling or after an import and merge.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void C3_TranslateNorthVerticalAndMirrorReorientTheCylinderRows(bool polled)
		{
			FormMain form = polled ? OpenCylinders("3 4 5", "8 -0.663077 13.660254", "13 4 5", "13 4 -5")
				: Axes("*^/A1/S1\t3\t4\t5\t0\t0\t0\t2\t\t", "/S2\t8\t-0.663077\t13.660254\t0\t0\t0\t2\t\t", "*^/A2/S1\t13\t4\t5\t0\t0\t0\t1\t\t", "/S2\t13\t4\t-5\t0\t0\t0\t1\t\t");
			FormHarness.Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			// The device gives positions to two decimals.
			DataTable axes = Table(form, "ds2");
			double[][] before = Xyz(axes);
			FormHarness.Click(form, "translateTo00ToolStripMenuItem");
			Assert.Equal(Xyz(before.Select(r => new[] { r[0] - 3, r[1] - 4, r[2] - 5 })), Rows(4, axes, 2, 3, 4));

			// Rows 1 and 3 (along X) are turned about Z onto the Y axis (90° or its twin 270°, whose
			// X spread is as small), and every row with them.
			before = Xyz(axes);
			Select(form, 0, 2);
			FormHarness.Click(form, "selectedPointsToNorthToolStripMenuItem");
			int s = Math.Sign((double)axes.Rows[2][3]);
			Assert.Equal(Xyz(before.Select(r => new[] { -r[1] * s, r[0] * s, r[2] })), Rows(4, axes, 2, 3, 4));

			// Rows 1 and 2 are made vertical: about X by the whole degree that zeroes the Y spread
			// (row 2 leans 30° in Y), then about Y by the one that zeroes the X spread of the pitched
			// rows (25°: 4.663077 over 10); every row turns with them, by the angles shown.
			before = Xyz(axes);
			Select(form, 0, 1);
			int[] a = FormHarness.Click(form, "verticalBySelectedPointsToolStripMenuItem").Select(int.Parse).ToArray();
			Assert.Contains(a[0], new[] { 30, 210, 330, 150 });
			Assert.Contains(a[1], new[] { 25, 205, 335, 155 });
			double p = a[0] * Math.PI / 180, w = a[1] * Math.PI / 180;
			Assert.Equal(Xyz(before.Select(r =>
			{
				double y = r[1] * Math.Cos(p) - r[2] * Math.Sin(p), z = r[1] * Math.Sin(p) + r[2] * Math.Cos(p);
				return new[] { r[0] * Math.Cos(w) + z * Math.Sin(w), y, -r[0] * Math.Sin(w) + z * Math.Cos(w) };
			})), Rows(4, axes, 2, 3, 4));
			Assert.True(Math.Abs((double)axes.Rows[1][2]) < 0.01 && Math.Abs((double)axes.Rows[1][3]) < 0.01);

			// Mirror Z turns every row half a turn about X.
			before = Xyz(axes);
			FormHarness.Click(form, "mirrorZToolStripMenuItem1");
			Assert.Equal(Xyz(before.Select(r => new[] { r[0], -r[1], -r[2] })), Rows(4, axes, 2, 3, 4));
			form.Close();
		}

		[Fact]
		public void M3_ProcessOneCutsTheModelEvery10FromHeight20AndCalculateForAllCutsWritesTheirMeasures()
		{
			FormMain form = FormHarness.Open();
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("prism.obj"));
			FormHarness.Click(form, "processOneToolStripMenuItem");
			DataRow[] cut = Table(form, "ds").Rows.Cast<DataRow>().ToArray();
			Assert.Equal(cut.Length + 1, Grid(form).Rows.Count);
			// Points every 20 along the outline (240 long), the start again at its end.
			Assert.Equal("201 20 13|202 30 13|203 40 13", string.Join("|", cut.GroupBy(r => r[1] + " " + r[4]).Select(g => g.Key + " " + g.Count())));
			Assert.All(cut, r =>
			{
				double x = (double)r[2], y = (double)r[3];
				Assert.True("Cut" == (string)r[8] && (x == 0 || y == 0 || Math.Abs(3 * x + 4 * y - 240) < 1e-9));
			});
			FormHarness.Click(form, "calculateForAllCutsToolStripMenuItem", Path.Combine(FormHarness.Folder, "cuts.csv"));
			AssertMeasures("20" + TriangleCut + "\n30" + TriangleCut + "\n40" + TriangleCut, Read("cuts.csv"));
			form.Close();

			// A model that starts above 20 is cut from 30.
			form = FormHarness.Open();
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("high.obj", 25, 30, 35, 40, 45));
			FormHarness.Click(form, "processOneToolStripMenuItem");
			Assert.Equal("201 30|202 40", string.Join("|", Table(form, "ds").Rows.Cast<DataRow>().Select(r => r[1] + " " + r[4]).Distinct()));
			form.Close();
		}

		static void AssertMeasures(string expected, string actual)
		{
			string[] e = expected.Trim().Split('\n'), a = actual.Trim().Split('\n');
			Assert.Equal(e.Length, a.Length);
			for (int i = 0; i < e.Length; i++)
			{
				string[] ef = e[i].Split('\t'), af = a[i].Split('\t');
				Assert.Equal(ef.Length, af.Length);
				for (int j = 0; j < ef.Length; j++)
				{
					double d;
					if (double.TryParse(ef[j], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						Assert.Equal(d, double.Parse(af[j], CultureInfo.InvariantCulture), 9);
					else
						Assert.Equal(ef[j], af[j]);
				}
			}
		}

		[Fact]
		public void M3_ProcessOneOnPointsCutsTheStemSurfaceEvery10Sampled05Apart()
		{
			// Two square stem rings of side 10: layer 1 at Z 45 (its lowest Z ends the cuts), layer 2 at 0.
			FormMain form = OpenPoints("1 2 1 45 Stem", "1 12 1 45 Stem", "1 12 11 45 Stem", "1 2 11 45 Stem", "2 0 0 0 Stem", "2 10 0 0 Stem", "2 10 10 0 Stem", "2 0 10 0 Stem");
			FormHarness.Click(form, "createMesh2ToolStripMenuItem");
			FormHarness.Click(form, "processOneToolStripMenuItem");
			DataRow[] cut = Table(form, "ds").Rows.Cast<DataRow>().Skip(8).ToArray();
			Assert.Equal("201 20|202 30|203 40", string.Join("|", cut.Select(r => r[1] + " " + r[4]).Distinct()));
			Assert.All(cut.GroupBy(r => r[1]), g => Assert.InRange(g.Count(), 80, 81));
			// Each point lies on the square of that height, whose centre runs from (5, 5) to (7, 6).
			Assert.All(cut, r =>
			{
				double z = (double)r[4], dx = Math.Abs((double)r[2] - 5 - 2 * z / 45), dy = Math.Abs((double)r[3] - 5 - z / 45);
				Assert.Equal(5, Math.Max(dx, dy), 9);
			});
			form.Close();

			// A surface that starts above 20 is cut from 30.
			form = OpenPoints("1 0 0 45 Stem", "1 10 0 45 Stem", "1 10 10 45 Stem", "1 0 10 45 Stem", "2 0 0 25 Stem", "2 10 0 25 Stem", "2 10 10 25 Stem", "2 0 10 25 Stem");
			FormHarness.Click(form, "createMesh2ToolStripMenuItem");
			FormHarness.Click(form, "processOneToolStripMenuItem");
			Assert.Equal("201 30|202 40", string.Join("|", Table(form, "ds").Rows.Cast<DataRow>().Skip(8).Select(r => r[1] + " " + r[4]).Distinct()));
			form.Close();
		}

		[Fact]
		public void M3_ProcessAllWritesTheMeasuresOfTheCutsOfEveryTreeFile()
		{
			FormMain form = FormHarness.Open();
			string[] kite = { "202 -10 0 30 Cut", "202 0 3 30 Cut", "202 10 0 30 Cut", "202 0 -3 30 Cut" };
			PointsXml(@"c:\temp\Mywork\digit\Tsuruoka\out\tree4NCuts.xml", new[] { "201 0 0 20 Cut", "201 80 0 20 Cut", "201 0 60 20 Cut", "5 1 1 1 Stem" }.Concat(kite).ToArray());
			PointsXml(@"c:\temp\Mywork\digit\Tsuruoka\out\tree7NCuts.xml", 5, kite);
			FormHarness.Activate(IntPtr.Zero); // the user waits in another program
			Assert.Equal(new[] { "2" }, FormHarness.Click(form, "processAllToolStripMenuItem"));
			Assert.Equal(@"c:\temp\Mywork\digit\Tsuruoka\out\tree7NCuts.xml", form.Text);
			// Kite: diagonals 20 and 6, sides √109; its narrowest width is 60 / √109. Triangle: 48 / 100.
			string header = "treetreeNr\theight\tarea\tperimeter\tcircularity\tazimuth\tFeretRatio\tsmaller diameter\n";
			double side = Math.Sqrt(109), width = 60 / side;
			string kiteLine = "\t30\t60\t" + 4 * side + "\t" + 4 * Math.PI * 60 / (16 * 109) + "\t90\t" + width / 20 + "\t" + width;
			AssertMeasures(header + "tree4\t20" + TriangleCut + "\t0.48\t48\ntree4" + kiteLine + "\n" + header + "tree7" + kiteLine, Read("dataAll.txt"));
			form.Close();
		}

		[Fact]
		public void M3_MacroCutsWritesOneLinePerCutOfEachTreeModelToAnalysis()
		{
			FormMain form = FormHarness.Open();
			// The rotated export is taken when the plain one is there too.
			Write(@"c:\temp\MyWork\digit\Chiba\Objects\Tree2withpoints.OBJ", "");
			string model = Prism(@"c:\temp\MyWork\digit\Chiba\Objects\Tree2withpointsRotated.OBJ");
			FormHarness.Click(form, "macroCutsToolStripMenuItem");
			string file = Path.GetFileName(model);
			AssertMeasures(file + "\t20" + TriangleCut + "\n" + file + "\t30" + TriangleCut + "\n" + file + "\t40" + TriangleCut, Read("Analysis.txt"));
			form.Close();
		}

		[Fact]
		public void M5_CamerasToCylindersCountsSeeingCamerasAndCalculateAboveDistanceTheGapsToTheSurface()
		{
			// A stem of diamond rings: half-diagonal 10 at Z 0, 5 at 10 and 9 at 20.
			var rows = new List<string>();
			int[] z = { 0, 10, 20 }, r = { 10, 5, 9 };
			for (int k = 0; k < 12; k++)
				rows.Add((k / 4 + 1) + " " + new[] { r[k / 4] + " 0", "0 " + r[k / 4], -r[k / 4] + " 0", "0 " + -r[k / 4] }[k % 4] + " " + z[k / 4] + " Stem");
			// Cameras looking along +X and +Y (yaw in az, roll -90 keeps them level), points between.
			rows.AddRange(new[] { "60 -50 0 5 Camera 0 0 -90", "60 0 -50 5 Camera 90 0 -90", "61 -20 0 5 P", "61 20 0 5 P", "61 -20 30 5 P" });
			rows.AddRange(new[] { "50 6 1 10 Reference", "50 8.75 0.75 -3 Reference", "50 8.75 0.75 3 Reference", "50 1 1 5 Reference" });
			FormMain form = OpenPoints(rows.ToArray());
			FormHarness.Click(form, "createMesh2ToolStripMenuItem");
			DataTable points = Table(form, "ds");

			// (-20, 0) is seen by both; the first camera's view of (20, 0) crosses the stem and
			// (-20, 30) lies 45° off its axis, beyond the cone's 29°.
			FormHarness.Click(form, "camerasToCylindersToolStripMenuItem");
			Assert.Equal("2 1 1", string.Join(" ", points.Rows.Cast<DataRow>().Skip(14).Take(3).Select(p => p[6])));

			// The vertical through (6, 1) meets the lower band at Z 2(10 - x - y) = 6 and the upper at
			// 10 + 2.5(x + y - 5) = 15; through (8.75, 0.75) only the lower band, at Z 1: a single gap
			// goes to el when the surface is above, as the upper of two, else to az. (1, 1) meets nothing.
			// az and el of all rows are zeroed.
			FormHarness.Click(form, "calculateAboveDistanceToolStripMenuItem");
			Assert.Equal("0 0|0 0|0 0|0 0|-4 5|0 4|-2 0|0 0", string.Join("|", points.Rows.Cast<DataRow>().Skip(13).Select(p => p[5] + " " + p[6])));
			form.Close();
		}

		[Fact]
		public void M5_PlaneFromReferencePointsDrawsTheLineEquallyFarFromEachThree()
		{
			var refs = new[] { new[] { 1.0, 2, 3 }, new[] { 3.0, 5, 4 }, new[] { 6.0, 4, 8 } };
			FormMain form = OpenPoints(0, refs.Select(p => "1 " + string.Join(" ", p) + " Reference").ToArray());
			List<string> messages = FormHarness.Click(form, "planeToolStripMenuItem1");
			Assert.Equal("Intersecting", messages[0]);
			Assert.StartsWith("Cross1:", messages[1]);
			Line line = View(form).Entities.OfType<Line>().Single();
			Assert.All(line.Vertices, end =>
			{
				double[] d = refs.Select(p => Math.Sqrt(Math.Pow(end.X - p[0], 2) + Math.Pow(end.Y - p[1], 2) + Math.Pow(end.Z - p[2], 2))).ToArray();
				Assert.Equal(d[0], d[1], 6);
				Assert.Equal(d[0], d[2], 6);
			});
			form.Close();
		}
	}
}

using System;
using System.Collections.Generic;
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
	// The mesh and model jobs (M1, M4, M6, M7) run from FormMain's menu on files made in the working folder.
	public class MeshJobsTests
	{
		// An OBJ model of quads (1-based vertex numbers).
		static string Obj(string file, IEnumerable<double[]> vertices, IEnumerable<int[]> quads)
		{
			return Write(file, new[] { "# model", "o model" }
				.Concat(vertices.Select(v => string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", v[0], v[1], v[2])))
				.Concat(quads.Select(q => "f " + string.Join(" ", q))).ToArray());
		}

		// The plane z = h from 0 to 40 in 10 x 10 squares.
		static string Plane(string file, double h)
		{
			var v = from i in Enumerable.Range(0, 5) from j in Enumerable.Range(0, 5) select new double[] { 10 * i, 10 * j, h };
			var q = from i in Enumerable.Range(0, 4) from j in Enumerable.Range(0, 4) let a = 5 * i + j + 1 select new[] { a, a + 5, a + 6, a + 1 };
			return Obj(file, v, q);
		}

		// The open sides of the square prism |x|, |y| <= 5, 20 <= z <= 60, in 10 x 10 squares, moved by place.
		static string Prism(string file, Func<double[], double[]> place)
		{
			double[][] corners = { new double[] { -5, -5 }, new double[] { 5, -5 }, new double[] { 5, 5 }, new double[] { -5, 5 } };
			var v = from k in Enumerable.Range(0, 5) from c in corners select place(new[] { c[0], c[1], 20 + 10.0 * k });
			var q = from k in Enumerable.Range(0, 4) from c in Enumerable.Range(0, 4) select new[] { 4 * k + c + 1, 4 * k + (c + 1) % 4 + 1, 4 * k + (c + 1) % 4 + 5, 4 * k + c + 5 };
			return Obj(file, v, q);
		}

		// Points on the four sides of the prism above Z 30, and two "point" rows around (0, 0, 40).
		static string[] PrismPoints()
		{
			var rows = from z in new[] { 35, 45, 55 } from s in new[] { "5 1", "-5 -2", "1 5", "-2 -5" } select "1 " + s + " " + z + " Vertical";
			return rows.Concat(new[] { "1 0 0 30 point1", "1 0 0 50 point2" }).ToArray();
		}

		static double After(string message, string label) =>
			double.Parse(message.Substring(message.IndexOf(label) + label.Length).Split(',')[0], CultureInfo.InvariantCulture);

		static Mesh Model(FormMain form) => View(form).Entities.OfType<Mesh>().First();

		[Fact]
		public void Mesh2AndMesh3StitchTwoRingsIntoAClosedBandWithItsArea()
		{
			// A square ring of 4 points at Z 0 and one of 8 (corners and midpoints) at Z 10, leaning 0.5 in Y: two sides
			// 2 x 10 and two 2 x sqrt(100.25), 80.05 in all; 40 inside, less the 4 x 10 / 3 cone of the top from a base point.
			FormMain form = OpenPoints("1 1 1 0 Stem", "1 -1 1 0 Stem", "1 -1 -1 0 Stem", "1 1 -1 0 Stem",
				"2 1 0.5 10 Stem", "2 1 1.5 10 Stem", "2 0 1.5 10 Stem", "2 -1 1.5 10 Stem", "2 -1 0.5 10 Stem", "2 -1 -0.5 10 Stem", "2 0 -0.5 10 Stem", "2 1 -0.5 10 Stem");
			var messages = FormHarness.Click(form, "createMesh2ToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			FormHarness.Click(form, "createMesh3ToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			form.Close();
			Assert.Equal(80 / 3.0, double.Parse(messages[0], CultureInfo.InvariantCulture), 9);
			Assert.Equal(new[] { "surface: 80.05, volume:26.67", "surface: 80.05, volume:26.67" }, messages.Skip(1));
		}

		[Fact]
		public void Mesh2TakesTheDirectionOfARingFromMostOfItsSteps()
		{
			// The upper ring's first step goes back (20 to 10 degrees), all others forward: given either way round, it
			// is walked the same way and gives the same band.
			int[] angles = { 20, 10, 60, 105, 150, 195, 240, 285, 350 };
			Func<int, double, int, double, string> row = (layer, r, a, z) => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} Stem", layer, r * Math.Cos(a * Math.PI / 180), r * Math.Sin(a * Math.PI / 180), z);
			var messages = new List<string>();
			foreach (var ring in new[] { angles, angles.Reverse().ToArray() })
			{
				FormMain form = OpenPoints(ring.Select(a => row(1, 9, a, 10)).Concat(Enumerable.Range(0, 8).Select(i => row(2, 10, 45 * i, 0))).ToArray());
				FormHarness.Click(form, "createMesh2ToolStripMenuItem");
				messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
				form.Close();
			}
			Assert.Equal(messages[0], messages[1]);
		}

		[Fact]
		public void WithoutCaptionsMesh2AndMesh3StitchLayersOneToSeven()
		{
			// Eight square rings 10 apart, each leaning 0.5 in Y on the one below: 80.05 a band.
			var rings = from layer in Enumerable.Range(1, 8) from c in new[] { "1 1", "-1 1", "-1 -1", "1 -1" }
						let xy = c.Split(' ') select string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", layer, xy[0], double.Parse(xy[1]) + 0.5 * layer, 10 * layer);
			FormMain form = OpenPoints(rings.ToArray());
			FormHarness.Click(form, "createMesh2ToolStripMenuItem");
			var messages = FormHarness.Click(form, "meshSurfaceToolStripMenuItem");
			FormHarness.Click(form, "createMesh3ToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			form.Close();
			Assert.All(messages, m => Assert.StartsWith("surface: 480.30,", m));
		}

		[Fact]
		public void CompareModelWithPointsGivesTheirMeanDistanceAndWritesEachError()
		{
			var rows = from i in Enumerable.Range(0, 4) from j in Enumerable.Range(0, 4)
					   select string.Format("1 {0} {1} {2} {3} {4} {5}", 3 + 10 * i, 6 + 10 * j, i % 2 == 0 ? 1 : -1, j % 2 == 0 ? "Stem" : "Vertical", 10 * i, j);
			FormMain form = OpenPoints(rows.Concat(new[] { "1 3 6 50 Reference" }).ToArray());
			// A far model before the plane: the plane's triangles are its own.
			FormHarness.Click(form, "importModelToolStripMenuItem", Plane("far.obj", -100));
			FormHarness.Click(form, "importModelToolStripMenuItem", Plane("plane.obj", 0));
			var messages = FormHarness.Click(form, "compareModelWithPointsToolStripMenuItem");
			form.Close();
			Assert.Equal(new[] { "1, 1" }, messages);
			string[] lines = File.ReadAllLines("pitorito.txt");
			Assert.Equal("height   azimuth    amountofCameras    error   Caption", lines[0]);
			Assert.Equal(rows.Select(r => r.Split(' ')).Select(f => f[3] + "   " + f[5] + "    " + f[6] + "    1   " + f[4]).OrderBy(l => l), lines.Skip(1).OrderBy(l => l));
		}

		[Fact]
		public void CompareModelSingleThreadMeansTheDistancesOfAllStemPointsWhereverTheyStand()
		{
			// Four other rows before eight Stem points 0.5 to 2 above the plane: mean 9 / 8, mean square 11.5 / 8.
			var stem = new[] { 0.5, 1, 1.5, 2, 1, 1, 1, 1 }.Select((h, i) => "1 " + (5 + 4 * i) + " 5 " + h.ToString(CultureInfo.InvariantCulture) + " Stem");
			FormMain form = OpenPoints(new[] { "1 5 15 3 Vertical", "1 15 15 3 Reference", "1 25 15 3 Vertical", "1 35 15 3 Camera" }.Concat(stem).ToArray());
			FormHarness.Click(form, "importModelToolStripMenuItem", Plane("far.obj", -100));
			FormHarness.Click(form, "importModelToolStripMenuItem", Plane("plane.obj", 0));
			var worker = Get<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1");
			var messages = Run(() =>
			{
				Get<ToolStripMenuItem>(form, "compareModelSingleThreadToolStripMenuItem").PerformClick();
				Pump(() => !worker.IsBusy, 10000);
			});
			form.Close();
			Assert.Equal("1.125, 1.4375", messages.Last());
		}

		[Fact]
		public void CutNorthEastSouthWestOnAnImportedModelCutsEachSide()
		{
			// Stem points around the Z axis and the sides of the square prism |x|, |y| <= 5 from Z 20 to 60, sampled every 20.
			FormMain form = OpenPoints("1 1 0 30 Stem", "1 -1 0 30 Stem", "1 0 1 30 Stem", "1 0 -1 30 Stem");
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("stem.obj", p => p));
			FormHarness.Click(form, "cutNorthEastSouthWestToolStripMenuItem");
			var cuts = Table(form).Rows.Cast<System.Data.DataRow>().Where(r => Convert.ToInt32(r[1]) > 300).Select(r => r[1] + " " + F(r[2]) + " " + F(r[3]) + " " + F(r[4]) + " " + r[8]);
			form.Close();
			var sides = new[] { "301 0 5 North", "302 5 0 East", "303 0 -5 South", "304 -5 0 West" }.Select(c => c.Split(' '));
			Assert.Equal(from f in sides from z in new[] { 20, 40, 60 } select f[0] + " " + f[1] + " " + f[2] + " " + z + " " + f[3], cuts.OrderBy(c => c, StringComparer.Ordinal));
		}

		[Fact]
		public void CompareModelMacroWritesTheErrorsOfEachTreeAgainstItsModel()
		{
			FormMain form = FormHarness.Open();
			var rows = (from i in Enumerable.Range(0, 4) from j in Enumerable.Range(0, 2) select string.Format("1 {0} {1} 1 Stem", 3 + 10 * i, 6 + 10 * j)).ToArray();
			PointsXml(@"c:\temp\MyWork\digit\Chiba\out\tree14N_pointsAzimCams.xml", rows);
			// Over no triangle within 20: the distance to the nearest vertex (40, 10, 3).
			PointsXml(@"c:\temp\MyWork\digit\Chiba\out\tree20N_pointsAzimCams.xml", rows.Concat(new[] { "1 45 6 1 Vertical" }).ToArray());
			Plane(@"c:\temp\MyWork\digit\Chiba\Objects\Tree14withpoints.OBJ", 0);
			Plane(@"c:\temp\MyWork\digit\Chiba\Objects\Tree14withpointsRotated.OBJ", -0.5);
			Plane(@"c:\temp\MyWork\digit\Chiba\Objects\Tree20withpoints.OBJ", 3);
			FormHarness.Click(form, "compareModelMacroToolStripMenuItem");
			form.Close();
			string[] lines = File.ReadAllLines("pitorito2.txt");
			Assert.Equal("name  height   azimuth    amountofCameras    error   Caption", lines[0]);
			Assert.Equal(Enumerable.Repeat(@"c:\temp\MyWork\digit\Chiba\Objects\Tree14withpointsRotated.OBJ 1   0    0    1.5   Stem", 8)
				.Concat(Enumerable.Repeat(@"c:\temp\MyWork\digit\Chiba\Objects\Tree20withpoints.OBJ 1   0    0    2   Stem", 8))
				.Concat(new[] { @"c:\temp\MyWork\digit\Chiba\Objects\Tree20withpoints.OBJ 1   0    0    " + Math.Sqrt(45) + "   Vertical" }).OrderBy(l => l, StringComparer.Ordinal), lines.Skip(1).OrderBy(l => l, StringComparer.Ordinal));
		}

		[Fact]
		public void AdjustToPointsCoarseThenFineTurnsTheModelUpright()
		{
			FormMain form = OpenPoints(PrismPoints());
			double a = 0.023, b = -0.031;
			// Tilted about X, then about Y, through (0, 0, 40).
			Func<double[], double[]> tilt = p =>
			{
				double y = p[1] * Math.Cos(a) - (p[2] - 40) * Math.Sin(a), z = p[1] * Math.Sin(a) + (p[2] - 40) * Math.Cos(a);
				return new[] { p[0] * Math.Cos(b) + z * Math.Sin(b), y, 40 - p[0] * Math.Sin(b) + z * Math.Cos(b) };
			};
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("stem.obj", tilt));
			var coarse = FormHarness.Click(form, "adjustToPointsToolStripMenuItem");
			var fine = FormHarness.Click(form, "adjustToPointsFineAngleToolStripMenuItem");
			Mesh model = Model(form);
			form.Close();
			Assert.Equal(-0.02, After(coarse[0], "at rotation X: "), 9);
			Assert.Equal(0.03, After(coarse[1], "at rotation Y: "), 9);
			Assert.Equal(After(coarse[0], "best error X: "), After(coarse[1], "best error Y: "));
			Assert.Equal(-0.003, After(fine[0], "at rotation X: "), 9);
			Assert.Equal(0.001, After(fine[1], "at rotation Y: "), 9);
			Assert.Equal(5, model.BoxMax.X, 2);
			Assert.Equal(5, model.BoxMax.Y, 2);
		}

		[Fact]
		public void AdjustToPointsWithoutPointRowsLeavesTheModel()
		{
			FormMain form = OpenPoints(PrismPoints().Where(r => !r.Contains("point")).ToArray());
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("stem.obj", p => p));
			FormHarness.Click(form, "adjustToPointsToolStripMenuItem");
			FormHarness.Click(form, "adjustToPointsFineAngleToolStripMenuItem");
			Mesh model = Model(form);
			form.Close();
			Assert.Equal(new[] { 5.0, 5, 60 }, new[] { model.BoxMax.X, model.BoxMax.Y, model.BoxMax.Z });
		}

		[Fact]
		public void AdjustToPointsByTranslationFindsTheShiftOfTheModel()
		{
			FormMain form = OpenPoints(PrismPoints());
			FormHarness.Click(form, "importModelToolStripMenuItem", Prism("stem.obj", p => new[] { p[0] - 0.2, p[1] + 0.35, p[2] }));
			var messages = FormHarness.Click(form, "adjustToPointsTranslateToolStripMenuItem");
			Mesh model = Model(form);
			form.Close();
			Assert.Equal(0.2, After(messages[0], "translation X: "), 9);
			Assert.Equal(-0.35, After(messages[0], "Y:"), 9);
			Assert.Equal(0, After(messages[0], "best error: "), 9);
			Assert.Equal(-5, model.BoxMin.X, 9);
			Assert.Equal(5, model.BoxMax.Y, 9);
		}

		[Fact]
		public void ImportModelSaveModelObjectVolumeAndMaxZ()
		{
			FormMain form = FormHarness.Open();
			// A box 2 x 3 x 4 from Z 1 to 5, faces outwards.
			double[][] v = { new double[] { 0, 0, 1 }, new double[] { 2, 0, 1 }, new double[] { 2, 3, 1 }, new double[] { 0, 3, 1 },
				new double[] { 0, 0, 5 }, new double[] { 2, 0, 5 }, new double[] { 2, 3, 5 }, new double[] { 0, 3, 5 } };
			int[][] q = { new[] { 1, 4, 3, 2 }, new[] { 5, 6, 7, 8 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 4, 8, 7 }, new[] { 4, 1, 5, 8 } };
			FormHarness.Click(form, "importModelToolStripMenuItem", Obj("box.obj", v, q));
			var messages = FormHarness.Click(form, "objectVolumeToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "getMaxDisToolStripMenuItem"));
			string saved = Path.GetFullPath("saved.obj");
			FormHarness.Click(form, "saveModelFileOBJToolStripMenuItem", saved);
			form.Close();
			Assert.Equal(new[] { "surface: 52.00, volume:24.00", "Min Z: 1, Max Z: 5" }, messages);

			form = FormHarness.Open();
			FormHarness.Click(form, "importModelToolStripMenuItem", saved);
			messages = FormHarness.Click(form, "objectVolumeToolStripMenuItem");
			Assert.Equal(12, Model(form).Triangles.Length);
			form.Close();
			Assert.Equal(new[] { "surface: 52.00, volume:24.00" }, messages);
		}

		static Action<Form> Rate(int rating) => dialog => dialog.Controls.OfType<Button>().First(b => b.Text == rating.ToString()).PerformClick();

		[Fact]
		public void ShapeValuationKeepsTheRatingGiven()
		{
			FormMain form = FormHarness.Open();
			FormHarness.Click(form, "asdToolStripMenuItem", Rate(4));
			form.Close();
			Assert.Equal(4, ShapeVisualValue.Value);
		}

		[Fact]
		public void TreeMacroWritesOneLinePerTreeWithItsRating()
		{
			FormMain form = FormHarness.Open();
			Directory.CreateDirectory("c:/temp/mywork/digit/Tohoku/TohokuSite01/out");
			Directory.CreateDirectory("c:/temp/MyWork/digit");
			File.WriteAllText("c:/temp/MyWork/digit/outputTotalTrees.txt", "old\n");
			// The path keeps its trailing space; File.Exists looks in the folders, ReadXml (through a file URI) at the name with backslashes.
			foreach (string tree in new[] { "1", "3" })
			{
				// Rectangles 4 x 2 and 6 x 2, triangulated by create mesh.
				int width = tree == "1" ? 4 : 6;
				string[] ring = { "1 0 0 0 Stem", "1 " + width + " 0 0 Stem", "1 " + width + " 2 0 Stem", "1 0 2 0 Stem" };
				PointsXml("c:/temp/mywork/digit/Tohoku/TohokuSite01/out/tree" + tree + "NC.xml ", ring);
				PointsXml(@"c:\temp\mywork\digit\Tohoku\TohokuSite01\out\tree" + tree + "NC.xml ", ring);
			}
			FormHarness.Click(form, "macroToolStripMenuItem", Rate(2), Rate(5));
			form.Close();
			// Path, area and volume of each tree's own mesh, rating.
			Assert.Equal(new[] { "c:/temp/mywork/digit/Tohoku/TohokuSite01/out/tree1NC.xml  \t 8.00 \t 0.00 \t 2", "c:/temp/mywork/digit/Tohoku/TohokuSite01/out/tree3NC.xml  \t 12.00 \t 0.00 \t 5" },
				File.ReadAllLines("c:/temp/MyWork/digit/outputTotalTrees.txt"));
		}
	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using devDept.Eyeshot.Entities;
using ObraTix.Tools.FastrakApiTestApplication;
using Xunit;

namespace Tests
{
	// The LP triangulation jobs (M2): create LP writes the model of the band between layers 7 and 8,
	// the solver stand-in solves it (the program cannot launch the solver under Mono) and the
	// importers read the band back from riesko.sol.
	public class LpTests
	{
		const string Out = "c:/temp/mywork/digit/okinawa/itaji/out/";

		// Opens the rings ("layer x y z" a row) as the user does, creates the LP and solves it.
		static FormMain Solve(params string[] rows)
		{
			FormMain form = FormHarness.OpenPoints(rows.Select(r => r + " Stem").ToArray());
			Directory.CreateDirectory(Out);
			FormHarness.Click(form, "createLPToolStripMenuItem");
			string solver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/gurobi/gurobi_cl");
			var start = new ProcessStartInfo("sh", solver + " Threads=8 ResultFile=" + Out + "riesko.sol " + Out + "output2.lp") { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process solving = Process.Start(start))
			{
				solving.StandardOutput.ReadToEnd();
				solving.WaitForExit();
			}
			return form;
		}

		// Six points on a circle at Z 0 and eight on a smaller one at Z 5.
		static string[] Rings() =>
			Enumerable.Range(0, 6).Select(i => Row(7, 10, i * Math.PI / 3, 0))
			.Concat(Enumerable.Range(0, 8).Select(i => Row(8, 9, 0.4 + i * Math.PI / 4, 5))).ToArray();

		static string Row(int layer, double r, double a, double z) =>
			string.Format(CultureInfo.InvariantCulture, "{0} {1:0.###} {2:0.###} {3}", layer, r * Math.Cos(a), r * Math.Sin(a), z);

		static string Edge(int a, int b) => Math.Min(a, b) + "-" + Math.Max(a, b);

		// The edges of the mesh's triangles, each by the rows of its corners, with the number of triangles that hold it.
		static Dictionary<string, int> Edges(Mesh surface, string[] rows)
		{
			var points = rows.Select(r => r.Split(' ').Skip(1).Take(3).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToList();
			Func<int, int> row = v => points.FindIndex(p => p[0] == surface.Vertices[v].X && p[1] == surface.Vertices[v].Y && p[2] == surface.Vertices[v].Z);
			return surface.Triangles.SelectMany(t => new[] { Edge(row(t.V1), row(t.V2)), Edge(row(t.V2), row(t.V3)), Edge(row(t.V3), row(t.V1)) })
				.GroupBy(e => e).ToDictionary(g => g.Key, g => g.Count());
		}

		static List<string> Chosen() =>
			File.ReadAllLines(Out + "riesko.sol").Skip(1).Where(l => l.EndsWith(" 1")).Select(l => l.Split(' ')[0]).ToList();

		[Fact]
		public void CreateLpSolvedAndImportedGivesOneClosedBandOfItsArea()
		{
			string[] rings = Rings();
			FormMain form = Solve(rings);
			FormHarness.Click(form, "importSolToolStripMenuItem");
			Mesh surface = FormHarness.Get<Mesh>(form, "surface");
			int triangles = surface.Triangles.Length;
			// An edge of a ring lies in one triangle, an edge between the rings in two.
			var edges = Edges(surface, rings);
			var ringEdges = Enumerable.Range(0, 6).Select(i => Edge(i, (i + 1) % 6)).Concat(Enumerable.Range(0, 8).Select(i => Edge(6 + i, 6 + (i + 1) % 8))).ToList();
			double area = surface.Triangles.Sum(t => Triangle.Area(surface.Vertices[t.V1], surface.Vertices[t.V2], surface.Vertices[t.V3]));
			var messages = FormHarness.Click(form, "meshSurfaceToolStripMenuItem");
			// The walking import reads the same band.
			FormHarness.Click(form, "importSolutionSmoothToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			// So does the import of the chosen triangles alone (Solution1.txt, no header line).
			File.WriteAllLines(Out + "Solution1.txt", Chosen().Select(t => t + " 1"));
			FormHarness.Click(form, "importSoutionToolStripMenuItem");
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			form.Close();
			Assert.Equal(14, triangles);
			Assert.All(ringEdges, e => Assert.Equal(1, edges[e]));
			Assert.All(edges.Where(e => !ringEdges.Contains(e.Key)), e => Assert.Equal(2, e.Value));
			Assert.StartsWith("surface: " + area.ToString("0.00"), messages[0]);
			Assert.Equal(messages[0], messages[1]);
			Assert.Equal(messages[0], messages[2]);
		}

		[Fact]
		public void BothWalkingImportsStitchEveryLayerPairOfTheSolution()
		{
			// Three squares of side 10, 5 apart (ids 1-4, 5-8, 9-12); each band's solution takes, round
			// its rings, the triangles (lower i, upper i, lower i+1) and (lower i+1, upper i, upper i+1).
			string[] rings = Enumerable.Range(0, 12).Select(i => (i / 4 + 1) + " " + (i % 4 < 2 ? 5 : -5) + " " + (i % 4 % 3 == 0 ? 5 : -5) + " " + 5 * (i / 4)).ToArray();
			FormMain form = FormHarness.OpenPoints(rings.Select(r => r + " Stem").ToArray());
			Directory.CreateDirectory(Out);
			File.WriteAllLines(Out + "riesko.sol", new[] { "# Objective value = 400" }.Concat(Enumerable.Range(0, 8).SelectMany(t =>
			{
				int l = t / 4 * 4 + 1, i = t % 4, j = (i + 1) % 4;
				return new[] { string.Format("t{0}_{1}_{2} 1", l + i, l + 4 + i, l + j), string.Format("t{0}_{1}_{2} 1", l + j, l + 4 + i, l + 4 + j) };
			})));
			FormHarness.Click(form, "importSolutionSmoothToolStripMenuItem");
			var edges = new List<Dictionary<string, int>> { Edges(FormHarness.Get<Mesh>(form, "surface"), rings) };
			var messages = FormHarness.Click(form, "meshSurfaceToolStripMenuItem");
			form.ImportSolutionSmooth(Out + "riesko.sol"); // what many layers imports once the solver has run
			edges.Add(Edges(FormHarness.Get<Mesh>(form, "surface"), rings));
			messages.AddRange(FormHarness.Click(form, "meshSurfaceToolStripMenuItem"));
			form.Close();
			// One closed tube: the edges of the bottom and top squares lie in one triangle, all others in two.
			var ends = Enumerable.Range(0, 4).SelectMany(i => new[] { Edge(i, (i + 1) % 4), Edge(8 + i, 8 + (i + 1) % 4) }).OrderBy(e => e);
			Assert.All(edges, e => Assert.Equal(ends, e.Where(c => c.Value == 1).Select(c => c.Key).OrderBy(k => k)));
			Assert.All(edges, e => Assert.All(e.Values, n => Assert.InRange(n, 1, 2)));
			Assert.All(messages, m => Assert.StartsWith("surface: 400.00", m));
		}

		[Fact]
		public void ACrossingPairIsNeverChosenTogether()
		{
			// The upper ring's second and third points are measured in swapped order, so the band of
			// least area would cross itself.
			FormMain form = Solve("7 10 0 0", "7 5 9 0", "7 -5 9 0", "7 -10 0 0", "7 -5 -9 0", "7 5 -9 0",
				"8 9 3 5", "8 -5 8 5", "8 3 8 5", "8 -9 1 5", "8 -7 -6 5", "8 1 -9 5", "8 7 -5 5");
			var crossing = Regex.Matches(FormHarness.Get<StringBuilder>(form, "ConstraintsOverlapping").ToString(), @"(t[\d_]+) overlaps (t[\d_]+)").Cast<Match>().ToList();
			List<string> chosen = Chosen();
			form.Close();
			Assert.Equal(13, chosen.Count);
			Assert.NotEmpty(crossing);
			Assert.DoesNotContain(crossing, m => chosen.Contains(m.Groups[1].Value) && chosen.Contains(m.Groups[2].Value));
		}

		[Fact]
		public void ASolutionValueThatRoundsToZeroIsDropped()
		{
			FormMain form = Solve(Rings());
			// A solver may give 1 and 0 inexactly: 0.9999999 counts as chosen, 0.4 and 1e-09 do not.
			string[] lines = File.ReadAllLines(Out + "riesko.sol");
			for (int i = 1; i < lines.Length; i++)
			{
				string[] f = lines[i].Split(' ');
				lines[i] = f[0] + (f[1] == "1" ? " 0.9999999" : i % 2 == 0 ? " 0.4" : " 1e-09");
			}
			File.WriteAllLines(Out + "riesko.sol", lines);
			FormHarness.Click(form, "importSolToolStripMenuItem");
			form.Close();
			Assert.Equal(14, FormHarness.Get<Mesh>(form, "surface").Triangles.Length);
		}
	}
}

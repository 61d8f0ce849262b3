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
			// Each corner back to its row; an edge of a ring lies in one triangle, an edge between the
			// rings in two.
			var points = rings.Select(r => r.Split(' ').Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToList();
			Func<int, int> row = v => points.FindIndex(p => p[0] == surface.Vertices[v].X && p[1] == surface.Vertices[v].Y && p[2] == surface.Vertices[v].Z);
			Func<int, int, string> edge = (a, b) => Math.Min(a, b) + "-" + Math.Max(a, b);
			var edges = surface.Triangles.SelectMany(t => new[] { edge(row(t.V1), row(t.V2)), edge(row(t.V2), row(t.V3)), edge(row(t.V3), row(t.V1)) })
				.GroupBy(e => e).ToDictionary(g => g.Key, g => g.Count());
			var ringEdges = Enumerable.Range(0, 6).Select(i => edge(i, (i + 1) % 6)).Concat(Enumerable.Range(0, 8).Select(i => edge(6 + i, 6 + (i + 1) % 8))).ToList();
			double area = surface.Triangles.Sum(t => Triangle.Area(surface.Vertices[t.V1], surface.Vertices[t.V2], surface.Vertices[t.V3]));
			var messages = FormHarness.Click(form, "meshSurfaceToolStripMenuItem");
			// The walking import reads the same band, closing it with two empty triangles.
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

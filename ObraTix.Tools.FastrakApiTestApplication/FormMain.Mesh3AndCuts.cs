/*
 * Turns layered point data into geometry and measurements. One handler stitches each pair of
 * adjacent layers from the grid into a triangle strip, shows it in the Eyeshot viewport and sums
 * the triangle areas. Two other handlers compute area, perimeter, circularity and Feret values for
 * each cut with the Dordetia calculator and write them as tab-separated lines. All three read rows
 * by position: column 1 is the layer or cut number and columns 2 to 4 are X, Y and Z. The cut
 * handlers also need column 8 to hold the caption "Cut". The batch handler reloads the shared ds
 * data set, the grid binding and the viewport for every file it finds, so afterwards the form
 * shows the last file loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Environment = System.Environment;

using log4net;
using log4net.Appender;
using log4net.Layout;

using ObraTix.Polhemus.Fastrak;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point2D = devDept.Geometry.Point2D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Creates mesh
		/// </summary>
		void createMesh3ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// This is one running total across every layer pair; it is never reset per pair.
			double CrownArea = 0;

			// Both lists are shared by all layer pairs. Triangle indices are absolute positions in
			// vertexes, and a point is appended again for every pair it belongs to.
			List<Point3D> vertexes = new List<Point3D>();
			List<SmoothTriangle> smoothTriangles = new List<SmoothTriangle>();

			surface.Color = Color.Black;
			surface.NormalAveragingMode = meshNormalAveragingType.None;

			// ringBase and ringTop are moved in place by the transformations below and only decide
			// the stitching order. The Copy lists hold separate Point3D objects with the original
			// coordinates, and these become the mesh vertices and area inputs. Each transformed
			// list must stay index-aligned with its copy.
			List<Point3D> ringBase = new List<Point3D>();
			List<Point3D> ringTop = new List<Point3D>();
			List<Point3D> ringTopSorted = new List<Point3D>();
			List<Point3D> ringBaseCopy = new List<Point3D>();
			List<Point3D> ringTopCopy = new List<Point3D>();
			List<Point3D> ringTopCopyReverse = new List<Point3D>();
			double X = 0, Y = 0, Z = 0;
			// layerOld and layerNew are the vertex indices of the current base and top points of
			// the strip, and point is the index the next appended vertex will get. Starting at -2
			// and -1 makes the first +2 step land on 0 and 1.
			int layer = 1, layerOld = -2, layerNew = -1, point = 0, layerMin = 999, layerMax = 1;
			
			// With a Caption column, the layer range comes from Stem rows only; for example, Stem
			// rows on layers 3, 4 and 6 give 3 to 6. If no row is Stem, layerMin stays 999 and no
			// pass runs. Without a Caption column, layers 1 to 7 are assumed.
			if (dataGridView1.Columns["Caption"] != null)
			{
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					//show only those with caption Stem
					if (row.Cells["Caption"].Value != null && row.Cells["Caption"].Value.ToString() == "Stem")
					{
						if (Convert.ToInt32(row.Cells["layer"].Value) < layerMin)
						layerMin = Convert.ToInt32(row.Cells["layer"].Value);
						if (Convert.ToInt32(row.Cells["layer"].Value) > layerMax)
							layerMax = Convert.ToInt32(row.Cells["layer"].Value);
					}
				}
			}
			else
			{
				layerMin = 1;
				layerMax = 7;
			}
			
			// Each pass stitches layer i to layer i+1, so layerMax only ever appears as a top
			// ring; layers 1 to 7 give six passes.
			for (int i = layerMin; i <= layerMax - 1; i++)
			{
				ringBase.Clear();
				ringTopSorted.Clear();
				ringTop.Clear();
				ringBaseCopy.Clear();
				ringTopCopy.Clear();
				ringTopCopyReverse.Clear();

				int point1 = 0, point2 = 0;
				// Every row is read whatever its caption. Row order within a layer is taken as the
				// order of the points around the ring.
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					X = Convert.ToDouble(row.Cells[2].Value);
					Y = Convert.ToDouble(row.Cells[3].Value);
					Z = Convert.ToDouble(row.Cells[4].Value);
					
					layer = Convert.ToInt32(row.Cells[1].Value);
					
					if (layer == i)
					{
						ringBase.Add(new Point3D(X, Y, Z));
						ringBaseCopy.Add(new Point3D(X, Y, Z));
					}
					if (layer == (i + 1))
					{
						ringTop.Add(new Point3D(X, Y, Z));
						ringTopCopy.Add(new Point3D(X, Y, Z));
					}
				}
				// Translating by minus the base-ring centroid puts the base centre at the origin,
				// and both rings get the same move. For example, base points (1,0,5) and (3,0,5)
				// give a shift of (-2,0,-5). An empty base layer makes count_x zero and the shift
				// NaN.
				double xsum = 0.0, ysum = 0.0, zsum = 0.0;
				int count_x = 0;
				foreach (Point3D p in ringBase)
				{
					xsum += p.X;
					ysum += p.Y;
					zsum += p.Z;
					count_x++;
				}
				xsum = -xsum / count_x;
				ysum = -ysum / count_x;
				zsum = -zsum / count_x;
				
				Transformation T = new Transformation();
				T.Translation(xsum, ysum, zsum);
				
				//transform bot
				foreach (Point3D p in ringBase)
				{
					p.TransformBy(T);
				}
				//transform top
				foreach (Point3D p in ringTop)
				{
					p.TransformBy(T);
				}
				
				//compute anchors
				double xcenter = 0.0, ycenter = 0.0, zcenter = 0.0;
				int count = 0;
				foreach (Point3D p in ringTop)
				{
					xcenter += p.X;
					ycenter += p.Y;
					zcenter += p.Z;
					count++;
				}
				xcenter = xcenter / count;
				ycenter = ycenter / count;
				zcenter = zcenter / count;
				
				// Atan of x/y is the angle from the Y axis. The four sign cases pick a Z rotation
				// that brings the top centroid to X = 0 on the positive Y side, taking Rotation as
				// counterclockwise. For example, centroid (1,1,z) gives a rotation of π/4 and ends
				// at (0,√2,z).
				double angle = Math.Abs(Math.Atan(xcenter / ycenter));
				Transformation R = new Transformation();
				if (ycenter >= 0 & xcenter >= 0)
					R.Rotation(angle, Vector3D.AxisZ);
				if (ycenter < 0 & xcenter >= 0)
					R.Rotation(-angle + Math.PI, Vector3D.AxisZ);
				if (ycenter < 0 & xcenter < 0)
					R.Rotation(angle - Math.PI, Vector3D.AxisZ);
				if (ycenter >= 0 & xcenter < 0)
					R.Rotation(-angle, Vector3D.AxisZ);
				foreach (Point3D p in ringBase)
				{
					p.TransformBy(R);
				}
				foreach (Point3D p in ringTop)
				{
					p.TransformBy(R);
				}

				//rotate top around z to match,
				//caclculate angle to rotate
				count = 0;
				// The centroid is recomputed after the Z rotation; its X is now zero, so the next
				// rotation works in the YZ plane alone.
				xcenter = 0.0;
				ycenter = 0.0;
				zcenter = 0.0;
				foreach (Point3D p in ringTop)
				{
					xcenter += p.X;
					ycenter += p.Y;
					zcenter += p.Z;
					count++;
				}
				xcenter = xcenter / count;
				ycenter = ycenter / count;
				zcenter = zcenter / count;

				Transformation R2 = new Transformation();
				// Under the same sign convention, this X rotation moves the top centroid onto the
				// negative Z axis, so the base-to-top line lies along Z. For example, centroid
				// (0,1,1) gives angle2 π/4 and a rotation of -3π/4.
				double angle2 = Math.Abs(Math.Atan(ycenter / zcenter));
				if (zcenter >= 0 & ycenter >= 0)
					R2.Rotation(angle2 - Math.PI, Vector3D.AxisX);
				if (zcenter < 0 & ycenter >= 0)
					R2.Rotation(-angle2, Vector3D.AxisX);
				if (zcenter < 0 & ycenter < 0)
					R2.Rotation(angle2, Vector3D.AxisX);
				if (zcenter >= 0 & ycenter < 0)
					R2.Rotation(-angle2 + Math.PI, Vector3D.AxisX);
				foreach (Point3D p in ringBase)
				{
					p.TransformBy(R2);
				}
				foreach (Point3D p in ringTop)
				{
					p.TransformBy(R2);
				}
				
				//rotate azimuth to 0
				angle = Math.Abs(Math.Atan(ringBase[0].X / ringBase[0].Y));
				Transformation R3 = new Transformation();
				if (ringBase[0].Y >= 0 & ringBase[0].X >= 0)
					R3.Rotation(angle, Vector3D.AxisZ);
				if (ringBase[0].Y < 0 & ringBase[0].X >= 0)
					R3.Rotation(-angle + Math.PI, Vector3D.AxisZ);
				if (ringBase[0].Y < 0 & ringBase[0].X < 0)
					R3.Rotation(angle - Math.PI, Vector3D.AxisZ);
				if (ringBase[0].Y >= 0 & ringBase[0].X < 0)
					R3.Rotation(-angle, Vector3D.AxisZ);
				foreach (Point3D p in ringBase)
				{
					p.TransformBy(R3);
				}
				foreach (Point3D p in ringTop)
				{
					p.TransformBy(R3);
				}

				//match points
				double minA = Double.MaxValue;
				int starting_point = 0;

				for (int k = 0; k < ringTop.Count; k++)
				{
					if (ringTop[k].Y >= 0 & ringTop[k].X <= minA & ringTop[k].X >= 0)
					{
						minA = ringTop[k].X;
						starting_point = k;
					}
				}
				// The top list is rotated to begin at that point, and the copy is rotated by the
				// same indices so the two stay aligned.
				for (int k = starting_point; k < ringTop.Count; k++)
				{
					ringTopSorted.Add(ringTop[k]);
					ringTopCopyReverse.Add(ringTopCopy[k]);
				}
				for (int k = 0; k < starting_point; k++)
				{
					ringTopSorted.Add(ringTop[k]);
					ringTopCopyReverse.Add(ringTopCopy[k]);
				}
				
				// IsClockwise brings both rings to the same winding; each transformed list is
				// reversed together with its copy so their indices still match.
				bool clockwiseA = IsClockwise(ringBase);
				//answer if false
				if (!clockwiseA)
				{
					ringBase.Reverse();
					ringBaseCopy.Reverse();
				}
				
				bool clockwiseB = IsClockwise(ringTopSorted);
				//answer if false
				if (!clockwiseB)
				{
					ringTopSorted.Reverse();
					ringTopCopyReverse.Reverse();
				}

				if (i == layerMin) // to set 0 base
				{
					double left = ringBase.Min(p => p.Z);
					double right = ringTopSorted.Min(p => p.Z);
				}
				
				// The strip opens with the first base and first top point. They sit at layerOld+2
				// and layerNew+2, because every pass ends with layerOld and layerNew on its last
				// two appended vertices.
				vertexes.Add(ringBaseCopy[point1]);
				vertexes.Add(ringTopCopyReverse[point2]);
				
				// first pair of triangles
				layerOld = layerOld + 2;
				layerNew = layerNew + 2;
				point = point + 2;
				// This is a merge step. Each pass compares the angles of the next base point and
				// the next top point, measured from +Y toward +X, and advances the ring that comes
				// first, adding one vertex and one triangle. For example, base at 0.3 rad and top
				// at 0.2 rad advance the top. The loop stops when either ring reaches its last
				// point.
				while (point1 < ringBase.Count - 1 & point2 < ringTopSorted.Count - 1)
				{
					// Atan of |x/y| lies between 0 and π/2, and the sign cases extend it to a full
					// turn; for example, X > 0 and Y < 0 give π minus it. A point with a zero
					// coordinate matches no case and keeps the raw value.
					double angle_bottom = Math.Abs(Math.Atan(ringBase[point1 + 1].X / ringBase[point1 + 1].Y));
					double angle_top = Math.Abs(Math.Atan(ringTopSorted[point2 + 1].X / ringTopSorted[point2 + 1].Y));
					if (ringBase[point1 + 1].X > 0.0 & ringBase[point1 + 1].Y < 0.0)
						angle_bottom = Math.PI - angle_bottom;
					if (ringBase[point1 + 1].X < 0.0 & ringBase[point1 + 1].Y < 0.0)
						angle_bottom = angle_bottom + Math.PI;
					if (ringBase[point1 + 1].X < 0.0 & ringBase[point1 + 1].Y > 0.0)
						angle_bottom = 2 * Math.PI - angle_bottom;
					if (ringTopSorted[point2 + 1].X > 0.0 & ringTopSorted[point2 + 1].Y < 0.0)
						angle_top = Math.PI - angle_top;
					if (ringTopSorted[point2 + 1].X < 0.0 & ringTopSorted[point2 + 1].Y < 0.0)
						angle_top = angle_top + Math.PI;
					if (ringTopSorted[point2 + 1].X < 0.0 & ringTopSorted[point2 + 1].Y > 0.0)
						angle_top = 2 * Math.PI - angle_top;
					// When the top advances, the triangle is base[point1], top[point2],
					// top[point2+1], and the new top vertex becomes layerNew. Ties also advance
					// the top.
					if (angle_top <= angle_bottom)
					{
						vertexes.Add(ringTopCopyReverse[point2 + 1]);
						Dordetia.Calculator calculator = new Dordetia.Calculator();
						Dordetia.Point3D p = new Dordetia.Point3D();
						p.X = ringBaseCopy[point1].X;
						p.Y = ringBaseCopy[point1].Y;
						p.Z = ringBaseCopy[point1].Z;
						Dordetia.Point3D q = new Dordetia.Point3D();
						q.X = ringTopCopyReverse[point2].X;
						q.Y = ringTopCopyReverse[point2].Y;
						q.Z = ringTopCopyReverse[point2].Z;
						Dordetia.Point3D r = new Dordetia.Point3D();
						r.X = ringTopCopyReverse[point2 + 1].X;
						r.Y = ringTopCopyReverse[point2 + 1].Y;
						r.Z = ringTopCopyReverse[point2 + 1].Z;
						// CrownArea sums the AreaOfTriangle results of the stitched triangles.
						CrownArea = CrownArea + calculator.AreaOfTriangle(p, q, r);
						smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
						
						point2 = point2 + 1;
						layerNew = point;
						point = point + 1;
					}
					else
					{
						// When the base advances, the triangle is base[point1], top[point2],
						// base[point1+1], and the new base vertex becomes layerOld.
						vertexes.Add(ringBaseCopy[point1 + 1]);
						Dordetia.Calculator calculator = new Dordetia.Calculator();
						Dordetia.Point3D p = new Dordetia.Point3D();
						p.X = ringBaseCopy[point1].X;
						p.Y = ringBaseCopy[point1].Y;
						p.Z = ringBaseCopy[point1].Z;
						Dordetia.Point3D q = new Dordetia.Point3D();
						q.X = ringTopCopyReverse[point2].X;
						q.Y = ringTopCopyReverse[point2].Y;
						q.Z = ringTopCopyReverse[point2].Z;
						Dordetia.Point3D r = new Dordetia.Point3D();
						r.X = ringBaseCopy[point1 + 1].X;
						r.Y = ringBaseCopy[point1 + 1].Y;
						r.Z = ringBaseCopy[point1 + 1].Z;
						CrownArea = CrownArea + calculator.AreaOfTriangle(p, q, r);
						smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
						layerOld = point;

						point1 = point1 + 1;
						point = point + 1;
					}


					// The mesh is reassigned and added to the viewport after every triangle, so
					// the partial strip is redrawn while the loop runs.
					surface.Vertices = vertexes.ToArray();
					surface.Triangles = smoothTriangles.ToArray();
					singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);
					singleViewportLayout1.Invalidate();
				}
				// If the top ring is used up first, the remaining base points are fanned to the
				// last top point. Two triangles then close the strip, using base[0] and top[0]
				// re-appended as new vertices.
				if (point1 < ringBase.Count - 1)
				{
					Dordetia.Calculator surfacearea;
					Dordetia.Point3D p, q, r;
					for (int j = point1; j < ringBase.Count - 1; j++)
					{
						vertexes.Add(ringBaseCopy[point1 + 1]);
						surfacearea = new Dordetia.Calculator();
						p = new Dordetia.Point3D(ringBaseCopy[point1].X, ringBaseCopy[point1].Y, ringBaseCopy[point1].Z);
						q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
						r = new Dordetia.Point3D(ringBaseCopy[point1+1].X, ringBaseCopy[point1+1].Y, ringBaseCopy[point1+1].Z);
						CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
						smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
						layerOld = point;
						point1 = point1 + 1;
						point = point + 1;
					}

					// The closing mesh triangles are last base, last top, new base[0], and then
					// new base[0], last top, new top[0].
					vertexes.Add(ringBaseCopy[0]);
					surfacearea = new Dordetia.Calculator();
					p = new Dordetia.Point3D(ringBaseCopy[point1].X, ringBaseCopy[point1].Y, ringBaseCopy[point1].Z);
					q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
					r = new Dordetia.Point3D(ringBaseCopy[0].X, ringBaseCopy[0].Y, ringBaseCopy[0].Z);
					CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
					smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
					layerOld = point;
					point1 = point1 + 1;
					point = point + 1;
					vertexes.Add(ringTopCopyReverse[0]);
					p = new Dordetia.Point3D(ringBaseCopy[point1-1].X, ringBaseCopy[point1-1].Y, ringBaseCopy[point1-1].Z);
					q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
					r = new Dordetia.Point3D(ringTopCopyReverse[0].X, ringTopCopyReverse[0].Y, ringTopCopyReverse[0].Z);
					CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
					smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
					layerNew = point;
					point2 = point2 + 1;
					point = point + 1;
				}
				// If the base ring is used up first, the remaining top points are fanned to the
				// last base point, followed by the same two closing triangles.
				if (point2 < ringTopSorted.Count - 1)
				{
					Dordetia.Calculator surfacearea;
					Dordetia.Point3D p, q, r;
					for (int j = point2; j < ringTopSorted.Count - 1; j++)
					{
						vertexes.Add(ringTopCopyReverse[point2 + 1]);
						surfacearea = new Dordetia.Calculator();
						p = new Dordetia.Point3D(ringBaseCopy[point1].X, ringBaseCopy[point1].Y, ringBaseCopy[point1].Z);
						q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
						r = new Dordetia.Point3D(ringTopCopyReverse[point2+1].X, ringTopCopyReverse[point2+1].Y, ringTopCopyReverse[point2+1].Z);
						CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
						smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
						layerNew = point;
						point2 = point2 + 1;
						point = point + 1;
					}
					vertexes.Add(ringBaseCopy[0]);
					surfacearea = new Dordetia.Calculator();
					p = new Dordetia.Point3D(ringBaseCopy[point1].X, ringBaseCopy[point1].Y, ringBaseCopy[point1].Z);
					q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
					r = new Dordetia.Point3D(ringBaseCopy[0].X, ringBaseCopy[0].Y, ringBaseCopy[0].Z);
					CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
					smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
					layerOld = point;
					point1 = point1 + 1;
					point = point + 1;
					vertexes.Add(ringTopCopyReverse[0]);
					p = new Dordetia.Point3D(ringBaseCopy[point1-1].X, ringBaseCopy[point1-1].Y, ringBaseCopy[point1-1].Z);
					q = new Dordetia.Point3D(ringTopCopyReverse[point2].X, ringTopCopyReverse[point2].Y, ringTopCopyReverse[point2].Z);
					r = new Dordetia.Point3D(ringTopCopyReverse[0].X, ringTopCopyReverse[0].Y, ringTopCopyReverse[0].Z);
					CrownArea = CrownArea + surfacearea.AreaOfTriangle(p, q, r);
					smoothTriangles.Add(new SmoothTriangle(layerOld, layerNew, point));
					layerNew = point;
					point2 = point2 + 1;
					point = point + 1;
				}
			}

			// The final assignment puts the whole mesh, covering all layer pairs, into the
			// viewport.
			surface.Vertices = vertexes.ToArray();
			surface.Triangles = smoothTriangles.ToArray();
			singleViewportLayout1.Entities.Add(surface, 0, Color.Cornsilk);

			// This sums Triangle.Area for each mesh triangle, whose V1 to V3 are indices into
			// vertexes; the total is an area despite the variable name.
			Double volume = 0;
			foreach (IndexTriangle triangle in smoothTriangles)
			{
				Point3D p1 = vertexes[triangle.V1];
				Point3D p2 = vertexes[triangle.V2];
				Point3D p3 = vertexes[triangle.V3];
				volume += Triangle.Area(p1, p2, p3);
			}

			VolumeProperties vp = new VolumeProperties(surface.Vertices, surface.Triangles);
			
			singleViewportLayout1.Refresh();
		}

		/// <summary>
		/// Calcualtion for all cuts CSV output version for periodical meeting
		/// </summary>
		void calculateForAllCutsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			List<int> cutNo = new List<int>();
			//output file dialog
			
			saveFileDialog1.FilterIndex = 4; // *.csv (for Excell/OO.org)
			// Nothing is computed or written unless a file name is confirmed; the filter index is
			// reset to 1 either way.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Code to write the stream goes here.
				TextWriter outFile = new StreamWriter(saveFileDialog1.FileName);

				//identify cut numbers
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					// A cut number is the column 1 value of any row whose column 8 reads Cut;
					// IndexOf keeps each number once, in first-seen order. The rows gathered below
					// match on column 1 alone, whatever their caption.
					if (cutNo.IndexOf(Convert.ToInt32(row[1])) == -1 && row[8].ToString() == "Cut")
					{
						cutNo.Add(Convert.ToInt32(row[1]));
					}
				}
				
				//convert rows into vertexes in xyz array, calculate area for each vertex
				List<Dordetia.Point3D> vertexes = new List<Dordetia.Point3D>();
				Dordetia.Point3D v;
				Dordetia.Calculator calculator;
				// Each cut's rows, in table order, form one polygon that is passed to the
				// calculator.
				foreach(int cut in cutNo)
				{
					vertexes.Clear();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						if (Convert.ToInt32(row[1]) == cut)
						{
							v = new Dordetia.Point3D();
							v.X = Convert.ToDouble(row[2]);
							v.Y = Convert.ToDouble(row[3]);
							v.Z = Convert.ToDouble(row[4]);
							vertexes.Add(v);
						}
					}
					
					calculator = new Dordetia.Calculator();
					double area = calculator.AreaOfPolygon(vertexes);
					double perimeter = calculator.PerimeterOfPolygon(vertexes);
					// Circularity is 4πA/P²; it equals 1 for a circle, and a unit square gives
					// 4π/16 ≈ 0.785.
					double circularity = (4 * Math.PI * area / (Math.Pow(perimeter, 2)));
					double azimuth = calculator.FeretDiameterAngle(vertexes);
					
					// One header-less line is written per cut: the Z of its first point, then
					// area, perimeter, circularity and Feret angle. Numbers are formatted with the
					// current culture.
					outFile.WriteLine(vertexes[0].Z + "\t" + area.ToString() + "\t" + perimeter.ToString() + "\t" + circularity.ToString() + "\t" + azimuth.ToString());
				}
				outFile.Close();
			}
			saveFileDialog1.FilterIndex = 1; // restore default XML filter
		}

		/// <summary>
		/// For each numbered tree file found in a fixed directory, this loads it into ds, the grid
		/// and the viewport. It then appends that tree's per-cut results to dataAll.txt in the
		/// working directory.
		/// </summary>
		void processAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Counts the files found and processed; the total is shown when all are done.
			int x = 0;
			
			TextWriter outFile = new StreamWriter("dataAll.txt");
			
			// Tree numbers 1 to 499 are probed, and missing files are skipped silently.
			for (int i = 1; i < 500; i++) // for tree[x]
			{
				if (File.Exists(@"c:\temp\Mywork\digit\Tsuruoka\out\tree" + Convert.ToString(i) + "NCuts.xml"))
				{
					string filepath = @"c:\temp\Mywork\digit\Tsuruoka\out\tree" + Convert.ToString(i) + "NCuts.xml";
					
					#region OpenXMLfileReview(filename)
					
					DataSet dsNew = new DataSet();
					
					// Enable multiple cell selection
					dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
					
					// Clean data structures of previous data
					ds.Clear();
					// Every table is removed from the shared ds, so the rebuilt table 0 starts
					// with only the five typed columns below.
					while (ds.Tables.Count > 0)
					{
						DataTable t = ds.Tables[0];
						if (ds.Tables.CanRemove(t))
						{
							ds.Tables.Remove(t);
						}
						else
						{
							MessageBox.Show("Cannot remove tables from Dataset");
						}
					}
					
					// id and layer are int, and X, Y and Z are double, at positions 0 to 4, which
					// the cut computation reads by index.
					ds.Tables.Add();
					ds.Tables[0].Columns.Add("id", typeof(int));
					ds.Tables[0].Columns.Add("layer", typeof(int));
					ds.Tables[0].Columns.Add("X", typeof(double));
					ds.Tables[0].Columns.Add("Y", typeof(double));
					ds.Tables[0].Columns.Add("Z", typeof(double));
					
					// Read data from XML file
					dsNew.ReadXml(filepath);
					
					// Define column x .. y containing Cut numbers
					// Add new columns to current table
					int i2;
					// Columns beyond the fifth in the file, including the caption at position 8,
					// are added by name with the default string type.
					if (dsNew.Tables[0].Columns.Count > ds.Tables[0].Columns.Count)
					{
						for (i2 = ds.Tables[0].Columns.Count; i2 < dsNew.Tables[0].Columns.Count; i2++)
						{
							ds.Tables[0].Columns.Add(dsNew.Tables[0].Columns[i2].ColumnName);
						}
					}
					
					#region OpenDataSetToForm(ds) review needed
					foreach (DataRow row in dsNew.Tables[0].Rows)
					{
						ds.Tables[0].ImportRow(row);
					}					
					
					// Binding table 0 through bindingSource1 shows the newly loaded file; the
					// width settings need at least five columns.
					this.bindingSource1.DataSource = ds.Tables[0];
	
					this.dataGridView1.DataSource = bindingSource1;
	
					dataGridView1.Columns[0].Width = 30; // 30 px id
					dataGridView1.Columns[0].ValueType = typeof(int);
	
					dataGridView1.Columns[1].Width = 40; // 40 px layer
					dataGridView1.Columns[1].ValueType = typeof(int);
	
					dataGridView1.Columns[2].Width = 90; // 90 px X
					dataGridView1.Columns[3].Width = 90; // 90 px Y
					dataGridView1.Columns[4].Width = 90; // 90 px Z
	
					dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
					dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
					dataGridView1.Update();
					
					#endregion
					
					// Show layer with points on form
					RedrawPoints(LayerToShow);
					
					singleViewportLayout1.ActionMode = actionType.SelectByPick;
					singleViewportLayout1.ZoomFit();

					this.Text = filepath;
					#endregion

					//calculateForAllCutsToolStripMenuItem_Click below with clicking the button is for calculating all the values and storing them to file
					#region calculateForAllCutsToolStripMenuItem_Click(sender, e) but with save as file
					List<int> cutNum = new List<int>();
							
					// Identify cut numbers
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Cut detection works the same way as in the single-file handler, on the
						// table just loaded.
						if (cutNum.IndexOf(Convert.ToInt32(row[1])) == -1 && row[8].ToString() == "Cut")
						{
							cutNum.Add(Convert.ToInt32(row[1]));
						}
					}
					
					// Convert rows into vertexes in xyz array, calculate area for each vertex
					List<Dordetia.Point3D> vertexes = new List<Dordetia.Point3D>();
					Dordetia.Point3D v;
					Dordetia.Calculator calculator;
					// The header is written before each tree's rows, so dataAll.txt holds one
					// header per processed file.
					outFile.WriteLine("treetreeNr\theight\tarea\tperimeter\tcircularity\tazimuth\tFeretRatio\tsmaller diameter");
					foreach(int cut in cutNum)
					{
						vertexes.Clear();
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							if (Convert.ToInt32(row[1]) == cut)
							{
								v = new Dordetia.Point3D();
								v.X = Convert.ToDouble(row[2]);
								v.Y = Convert.ToDouble(row[3]);
								v.Z = Convert.ToDouble(row[4]);
								vertexes.Add(v);
							}
						}
						
						calculator = new Dordetia.Calculator();
						double area = calculator.AreaOfPolygon(vertexes);
						double perimeter = calculator.PerimeterOfPolygon(vertexes);
						double circularity = (4 * Math.PI * area / (Math.Pow(perimeter, 2)));
						// FeretDiameterAngle fills the azimuth column of the header.
						double azimuth = calculator.FeretDiameterAngle(vertexes);
						double feretDiameterRatio = calculator.FeretDiameterRatio(vertexes);
						double smallerDiameter = calculator.FeretDiameterSmall(vertexes);
						
						// The eight fields follow the header: a tree label, the first point's Z,
						// then the six measures.
						outFile.WriteLine("tree" + Convert.ToString(i) + "\t" + vertexes[0].Z + "\t" + area.ToString() + "\t" + perimeter.ToString() + "\t" + circularity.ToString() + "\t" + azimuth.ToString() + "\t" + feretDiameterRatio.ToString() + "\t" + smallerDiameter.ToString());
					}
					x++;					
					
					#endregion
				}
			}
			outFile.Close();
			MessageBox.Show(x.ToString());
		}
	}
}

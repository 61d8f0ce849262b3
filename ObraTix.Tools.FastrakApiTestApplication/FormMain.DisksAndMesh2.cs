/*
 * Places a file of measured disks into the scene's point table and builds a closed triangle
 * surface between neighbouring point layers. The disk import loads a tab-separated file and
 * recentres and rotates its X/Y values around sensor rows. It then scales them and tilts and moves
 * them onto the centre of a ring layer picked in the RingToConnect dialog, appends them to the
 * first table of ds and redraws. The mesh command reads dataGridView1 layer by layer, uses
 * IsClockwise to give each neighbouring pair the same winding, zips the pair into triangles in
 * surface, adds it to the viewport and reports its volume. LayerNumber carries the ring choice
 * from the dialog back to the import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using devDept.Geometry;
using ObraTix.Polhemus.Fastrak;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

namespace ObraTix.Tools.FastrakApiTestApplication
{
	public partial class FormMain : Form
	{
		private void openDisksToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// FilterIndex counts from 1, so this selects the second filter entry; the disk table
			// is cleared even when the dialog is cancelled.
			openFileDialog1.FilterIndex = 2;
			DisksDataSet.Clear ();
			if (openFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				// Columns used below: 2 groups rows (group "1" sets the origin, the highest group
				// a second centre), 3 is added to the output layer, 4–6 are X, Y, Z and 8 flags
				// the row that sets the first rotation.
				DisksDataSet = TextToDataSet.Convert(openFileDialog1.FileName.ToString(), "MyNewTable", "\t");

				int layernumber;
				double distance;
				DataRow dr;


				//GETTING DISK IDENTITY
				foreach (DataGridViewRow row in dataGridView1.Rows) 
				{
					// Ring numbers come from column 1 of the grid; a number is added only if the
					// list lacks it, so repeats appear once.
					int DiskID = Convert.ToInt32 (row.Cells[1].Value);
					if (LayerNumber.LayersList.IndexOf (DiskID) == -1) 
					{
						LayerNumber.LayersList.Add (DiskID);
					}
				}


				//GETTING RING PLANE NUMBER FROM USER
				using (RingToConnect c = new RingToConnect ())
				{
					// LayerNumber.Value is read only after this modal dialog closes, so whatever
					// it holds then picks the ring layer.
					c.ShowDialog (this);
				}
				layernumber = LayerNumber.Value;


				//SET THE ORGIN
				double SensorCoordinate0x = 0 ,SensorCoordinate0y = 0;
				// Origin is the mean X/Y of group "1" rows, e.g. (2,4) and (4,6) give (3,5); with
				// no such rows sum is 0 and both means are NaN.
				int sum = 0;
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					if (row[2].ToString() == "1") 
					{
						SensorCoordinate0x += Convert.ToDouble (row[4]);
						SensorCoordinate0y += Convert.ToDouble (row[5]);
						sum++;
					}
				}
				SensorCoordinate0x /= sum; 
				SensorCoordinate0y /=sum;

				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					row [4] = Convert.ToDouble(row [4]) - SensorCoordinate0x;
					row [5] = Convert.ToDouble(row [5]) - SensorCoordinate0y;
				}



				//FIND THE ROTATION ANGLE FOR THE LATERAL SENSORS
				double SensorCoordinate1x = 0, SensorCoordinate1y = 0;
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					// Only a cell holding exactly "1" counts. When several rows match, the last one
					// wins.
					if (row[8].ToString() == "1") 
					{
						SensorCoordinate1x = Convert.ToDouble (row [4]);
						SensorCoordinate1y = Convert.ToDouble (row [5]);
					}
				}
				// Sensor 1's angle clockwise from +Y: the counter-clockwise turn below by it puts
				// sensor 1 on +Y. If Y is 0, the division gives an infinity and Atan returns ±π/2.
				// If X and Y are both 0, the angle is NaN.
				double Angle = Math.Atan (SensorCoordinate1x / SensorCoordinate1y);



				//ROTATE THE COORDINATES BASED ON THE SENSOR 1 (SHOULD BE ALWAYS PARALEL WITH POSITIVE Y AXIS OF THE "WORLD" COORDINATE
				double X=0, Y=0, Z=0,CosAngle,SinAngle;
				double RotatedX = 0, RotatedY = 0, RotatedZ = 0;
				CosAngle = Math.Cos (Angle);
				SinAngle = Math.Sin (Angle);

				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					X = Convert.ToDouble (row [4]);
					Y = Convert.ToDouble (row [5]);
					Z = 0 ;
					// The products below multiply the row vector (X, Y, Z) by this matrix, giving
					// X' = X·cos − Y·sin and Y' = X·sin + Y·cos, a counter-clockwise turn about Z.
					// Z is forced to 0, so any height in the file is dropped.
					double[,] RotationMatrixZ = new double[3, 3] { {  CosAngle,  SinAngle, 0 },
																   { -SinAngle,  CosAngle, 0 },
																   {  0,    0,   1 } };

					RotatedX = ((X * RotationMatrixZ [0, 0]) + (Y * RotationMatrixZ [1, 0]) + (Z * RotationMatrixZ [2, 0])) + 0;
					RotatedY = ((X * RotationMatrixZ [0, 1]) + (Y * RotationMatrixZ [1, 1]) + (Z * RotationMatrixZ [2, 1])) + 0;
					RotatedZ = ((X * RotationMatrixZ [0, 2]) + (Y * RotationMatrixZ [1, 2]) + (Z * RotationMatrixZ [2, 2])) + 0;
					row [4] = RotatedX;
					row [5] = RotatedY;
					row [6] = 0;
				}

				// UNIT CONVERSION
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					// Only X and Y are divided by 0.14, e.g. 0.7 becomes 5; Z was zeroed above and
					// stays 0.
					row [4] = Convert.ToDouble (row [4]) / .14;
					row [5] = Convert.ToDouble (row [5]) / .14;
				}



				//FIND THE REMAINING ROTATION MATRIX
				double RotationX = 0, RotationY = 0, RotationZ = 0;

				//DETERMINE THE LAST RING NUMBER
				int LastLayerNumber = 0;
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					// Parsed as an integer here, so a non-numeric cell throws, while the string
					// tests above simply skip such rows.
					int SensorNumber = Convert.ToInt32 (row [2]);
					if (SensorNumber >= LastLayerNumber) 
					{
						LastLayerNumber = SensorNumber;
					}
				}

				//SET THE THIRD SENSOR ORIGIN
				double SensorCoordinate2x = 0, SensorCoordinate2y = 0, SensorCoordinate2z = 0;
				sum = 0;

				foreach (DataRow row in DisksDataSet.Tables[0].Rows)
				{
					// Matching is by text, so a cell such as "07" would not match group 7.
					if (row [2].ToString() == LastLayerNumber.ToString()) 
					{
						SensorCoordinate2x += Convert.ToDouble (row [4]);
						SensorCoordinate2y += Convert.ToDouble (row[5]);
						sum++;
					}
				}
				SensorCoordinate2x /= sum;
				SensorCoordinate2y /= sum;

				// The highest group's mean X/Y becomes the new origin; the Z shift stays 0 because
				// SensorCoordinate2z is never summed.
				RotationX = SensorCoordinate2x;
				RotationY = SensorCoordinate2y;
				RotationZ = SensorCoordinate2z;
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					row [4] = Convert.ToDouble (row [4]) - RotationX;
					row [5] = Convert.ToDouble (row [5]) - RotationY;
					row [6] = Convert.ToDouble (row [6]) - RotationZ;
				}

				//FIND THE CENTER OF THE SELECTED RING PLANE
				double RingCenterX = 0, RingCenterY = 0, RingCenterZ = 0;
				int CounterP = 0;
				foreach (DataGridViewRow row in dataGridView1.Rows) 
				{
					// With no grid row on the chosen ring, CounterP stays 0 and the centre becomes
					// NaN.
					int RingNumber = Convert.ToInt16 (row.Cells [1].Value);
					if (RingNumber == layernumber) 
					{
						RingCenterX += Convert.ToDouble (row.Cells [2].Value);
						RingCenterY += Convert.ToDouble (row.Cells [3].Value);
						RingCenterZ += Convert.ToDouble (row.Cells [4].Value);
						CounterP++;
					}
				}
				RingCenterX /= CounterP;
				RingCenterY /= CounterP;
				RingCenterZ /= CounterP;

				//FIND THE ROTATION ANGLE FOR THE LATERAL SIDE OF THE RING PLANE
				Point3D V1 = new Point3D (-999, 999, 999);
				CounterP = 0;
				double Alpha = 0;

				foreach (DataGridViewRow row in dataGridView1.Rows) 
				{
					double TempVecX = Convert.ToDouble (row.Cells [2].Value);
					int RingNumber = Convert.ToInt16 (row.Cells [1].Value);

					// Only ring points left of the centre (smaller X) count. Each gives its slope
					// in the X–Z plane as asin of the Z offset over the X–Z distance, e.g. offsets
					// X −4, Z 3 give distance 5 and asin(0.6) ≈ 0.64 rad; the angles are averaged.
					if (RingNumber == layernumber && RingCenterX > TempVecX) 
					{
						V1.X = Convert.ToDouble (row.Cells [2].Value);
						V1.Y = Convert.ToDouble (row.Cells [3].Value);
						V1.Z = Convert.ToDouble (row.Cells [4].Value);

						distance = Math.Sqrt (Math.Pow ((RingCenterX - V1.X), 2) + Math.Pow ((RingCenterZ - V1.Z), 2));
						Alpha += Math.Asin ((V1.Z - RingCenterZ) / distance);

						CounterP++;
					}
				}
				Alpha /= CounterP;//Average

				double CosAlpha = Math.Cos (Alpha);
				double SinAlpha = Math.Sin (Alpha);

				//ROTATE THE DISKS AROUND THE Y AXIS
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					X = Convert.ToDouble (row [4]);
					Y = Convert.ToDouble (row [5]);
					Z = Convert.ToDouble (row [6]);

					// A turn about Y by Alpha: a disk point at (−d, 0, 0) lands at (−d·cosAlpha,
					// 0, d·sinAlpha), so the disks' −X side rises like the left side of the ring.
					RotatedX = (X * CosAlpha) + (Z * SinAlpha);
					RotatedY = Y;
					RotatedZ = (-X * SinAlpha) + (Z * CosAlpha);

					row [4] = RotatedX;
					row [5] = RotatedY;
					row [6] = RotatedZ;
				}

				//MOVING THE POINTS
				foreach (DataRow row in DisksDataSet.Tables[0].Rows) 
				{
					// Added after the tilt so the disks pivot about the highest group's centre and
					// then sit on the ring centre.
					row [4] = Convert.ToDouble (row [4]) + RingCenterX;
					row [5] = Convert.ToDouble (row [5]) + RingCenterY;
					row [6] = Convert.ToDouble (row [6]) + RingCenterZ;
				}

				//SAVE THE DISKS IN POSSITION 
				PointsLayer = 100;
				Counter = dataGridView1.RowCount;

				foreach (DataRow row1 in DisksDataSet.Tables[0].Rows) 
				{
					dr = ds.Tables [0].NewRow ();
					dr [0] = Counter;
					dr [1] = PointsLayer + Convert.ToInt32 (row1 [3]);
					dr [2] = Convert.ToDouble (row1 [4]);
					dr [3] = Convert.ToDouble (row1 [5]);
					dr [4] = Convert.ToDouble (row1 [6]);
					dr [5] = 0;
					dr [6] = 0;
					dr [7] = 0;
					dr [8] = "Disk";
					Counter ++;
					ds.Tables [0].Rows.Add (dr);
				}

				// Redraw runs once, after every disk row is in the table.
				RedrawPoints (LayerToShow);
			}
		}



		private void dataGridView1_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
		{
			// Only column 0 gets an int value type; other columns keep the type they were added
			// with.
			if (e.Column.Index == 0)
				e.Column.ValueType = typeof (int); 
		}

		/// <summary>
		/// With this handler empty, e.Handled stays false, so the grid keeps its default
		/// comparison.
		/// </summary>
		private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
		
		}

		/// <summary>
		/// Decides a ring's winding seen from +Z by majority vote over consecutive pairs, working
		/// on copies centred on their centroid so the caller's points are untouched. For each point
		/// up to the second-to-last, the copies are turned about Z until that point is on +Y; the
		/// next point having positive X votes clockwise. Ties and lists under two points return
		/// false, and the last-to-first pair casts no vote.
		/// </summary>
		bool IsClockwise (List<Point3D> givenList)
		{
			double dz;
			double TotalX = 0, TotalY = 0, TotalZ = 0;
			int n = 0;
			List<Point3D> tempList = new List<Point3D> ();
			foreach (Point3D v in givenList)
			{
				Point3D p = new Point3D ();
				p.X = v.X;
				p.Y = v.Y;
				p.Z = v.Z;

				tempList.Add (p);
				TotalX = TotalX + v.X;
				TotalY = TotalY + v.Y;
				TotalZ = TotalZ + v.Z;
				n++;
			}
			TotalX = TotalX / n;
			TotalY = TotalY / n;
			TotalZ = TotalZ / n;

			Transformation trans=new Transformation ();
			trans.Translation (-TotalX, -TotalY, -TotalZ);
			//translate
			foreach (Point3D p in tempList) 
			{
				p.TransformBy(trans);
			}

			int cwn = 0, acwn = 0;
			bool retval = false;

			for (int i = 0; i < tempList.Count - 1; ++i) 
			{
				// asin(X/dz) is point i's angle from +Y; π minus it covers Y ≤ 0, so either branch
				// moves point i onto +Y. The turn is applied to every copy and accumulates across
				// iterations.
				dz = Math.Sqrt (Math.Pow (tempList [i].X, 2) + Math.Pow (tempList [i].Y, 2));
				Point3D v1 = new Point3D ();
				v1.X = tempList [i].X;
				v1.Y = tempList [i].Y;
				v1.Z = tempList [i].Z;

				Transformation trans2 = new Transformation ();
				//rotate 
				if (tempList [i].Y > 0) 
				{
					trans2.Rotation (Math.Asin (v1.X / dz), Vector3D.AxisZ);
				}
				else 
				{
					trans2.Rotation (Math.PI - Math.Asin (v1.X / dz), Vector3D.AxisZ);
				}
				foreach (Point3D p in tempList) 
				{
					p.TransformBy (trans2);
				}
				// A negative Y means point i did not reach +Y; the message is shown but this pair
				// still votes.
				if (tempList [i].Y < 0) 
				{
					MessageBox.Show ("rotation could not determine clock direction");
				}

				if (tempList [i + 1].X > 0) 
				{
					cwn++;
				} 
				else
				{
					acwn++;
				}
				retval = cwn > acwn;
			}
			return (retval);
		}




		private void createMesh2ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			List<Point3D> tov=new List<Point3D>();
			List<SmoothTriangle> tot = new List<SmoothTriangle> ();

			surface.ColorMethod = colorMethodType.byLayer;
			surface.NormalAveragingMode = meshNormalAveragingType.None;
			surface.Color = Color.Black;
			List<Point3D> tempUpper = new List<Point3D> ();
			List<Point3D> tempLower = new List<Point3D> ();
			List<Point3D> tempLowerSort = new List<Point3D> ();

			double x = 0, y = 0, z = 0;
			int pulpCounter = 1;
			int offset = -2, offset2 = -1, offset1 = 0;
			bool swapUpDown = false;

			// The layer range comes from rows captioned "Stem" when a Caption column exists, else
			// 1–7. With no Stem rows min stays 999 and max 1, so no pair is meshed.
			int min = 999;
			int max = 1;
			if (dataGridView1.Columns["Caption"] != null)
			{
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					if (row.Cells["Caption"].Value != null && row.Cells["Caption"].Value.ToString() == "Stem")
					{
						if (Convert.ToInt32(row.Cells["layer"].Value) < min)
							min = Convert.ToInt32(row.Cells["layer"].Value);
						if (Convert.ToInt32(row.Cells["layer"].Value) > max)
							max = Convert.ToInt32(row.Cells["layer"].Value);
					}
				}
			}
			else
			{
				min = 1;
				max = 7;
			}

			for (int u = min; u <= max - 1; u++)
			{
				tempUpper.Clear();
				tempLower.Clear();
				tempLowerSort.Clear();
				int tri1 = 0, tri2 = 0;
				foreach (DataGridViewRow row in dataGridView1.Rows) 
				{
					x  = Convert.ToDouble (row.Cells [2].Value);
					y  = Convert.ToDouble (row.Cells [3].Value);
					z  = Convert.ToDouble (row.Cells [4].Value);
					pulpCounter = Convert.ToInt32 (row.Cells [1].Value);

					// Layer u gives the upper ring and u+1 the lower; other layers are ignored.
					if (pulpCounter == u)
					{
						tempUpper.Add (new Point3D (x, y, z));
					}
					else if (pulpCounter == (u + 1))
					{
						tempLower.Add (new Point3D (x, y, z));
					}
				}

				double minDistance=double.MaxValue;

				int closest=0;
				for (int j = 0; j < tempLower.Count; j++)
				{
					// The lower ring starts at the point nearest, in X–Y only, to the first upper
					// point, e.g. 5 points with closest 3 give order 3, 4, 0, 1, 2.
					double d=Math.Sqrt(Math.Pow(tempUpper[0].X-tempLower[j].X,2)+Math.Pow(tempUpper[0].Y-tempLower[j].Y,2));
					if (d < minDistance)
					{
						minDistance = d;
						closest = j;
					}
				}

				for (int i = closest; i < tempLower.Count; i++)
				{
					tempLowerSort.Add (tempLower [i]);
				}
				for (int i = 0; i < closest; i++) 
				{
					tempLowerSort.Add (tempLower [i]);
				}

				//clockwise or counter clockwise
				bool clockwiseUpper = IsClockwise (tempUpper);
				// Both rings get the same winding before zipping; reversing changes which point
				// comes first.
				if (!clockwiseUpper) 
				{
					tempUpper.Reverse ();
				}
				bool clockwiseLower = IsClockwise (tempLowerSort);
				if (!clockwiseLower) 
				{
					tempLowerSort.Reverse ();
				}


				// Checked only on the first pair: if the lower ring's lowest Z is above the
				// upper's, the side test below is negated for every pair.
				if (u == min)
				{
					double upperHeigth = tempUpper.Min (p => p.Z);
					double lowerHeigth = tempLowerSort.Min (p => p.Z);
					if (lowerHeigth > upperHeigth)
						swapUpDown = true;
				}
				{
					double sineAlpha,dis;
					Transformation trans;

					tov.Add (tempUpper[tri1]);//Vertices adding
					tov.Add (tempLowerSort[tri2]);
					// offset1 is the index the next vertex will take in tov; offset and offset2
					// mark the current upper and lower vertices. First pair: tov [U0, L0], offsets
					// 0, 1, 2; advancing lower adds L1 at 2 with triangle (0,1,2), then advancing
					// upper adds U1 at 3 with triangle (0,2,3).
					offset = offset + 2;
					offset2 = offset2 + 2;	
					offset1 = offset1 + 2;

					while (tri1 < tempUpper.Count -1 && tri2 < tempLowerSort.Count -1) 
					{
						Point3D t1=new Point3D(tempUpper[tri1].X,tempUpper[tri1].Y,tempUpper[tri1].Z);
						Point3D t2=new Point3D(tempUpper[tri1+1].X,tempUpper[tri1+1].Y,tempUpper[tri1+1].Z);
						Point3D b1=new Point3D(tempLowerSort[tri2].X,tempLowerSort[tri2].Y,tempLowerSort[tri2].Z);
						Point3D b2=new Point3D(tempLowerSort[tri2+1].X,tempLowerSort[tri2+1].Y,tempLowerSort[tri2+1].Z);

						// Copies are moved into a frame where t1 is the origin, b1 lies on +Z (the
						// Z turn puts b1 on +X, the Y turn takes it to +Z) and t2 has X 0 and
						// positive Y. The sign of b2.X then tells which side of the plane through
						// t1, b1 and t2 the next lower point is on.
						trans = new Transformation ();
						trans.Translation (-t1.X, -t1.Y, -t1.Z);
						t1.TransformBy (trans);
						t2.TransformBy (trans);
						b1.TransformBy (trans);
						b2.TransformBy (trans);

						dis=Math.Sqrt(Math.Pow(b1.X,2)+Math.Pow(b1.Y,2));
						sineAlpha=Math.Asin(b1.Y/dis);
						trans=new Transformation();
						//rotate around z
						if(b1.X>0)
						{
							trans.Rotation(-sineAlpha,Vector3D.AxisZ);
						}
						else
						{
							trans.Rotation(-Math.PI+sineAlpha,Vector3D.AxisZ);
						}
						t1.TransformBy(trans);
						t2.TransformBy(trans);
						b1.TransformBy(trans);
						b2.TransformBy(trans);

						dis=Math.Sqrt(Math.Pow(b1.X,2)+Math.Pow(b1.Z,2));
						sineAlpha=Math.Asin(b1.X/dis);
						//rotate around y
						if(b1.Z>0)
						{
							trans.Rotation(-sineAlpha,Vector3D.AxisY);
						}
						else
						{
							trans.Rotation(-Math.PI+sineAlpha,Vector3D.AxisY);
						}
						t1.TransformBy(trans);
						t2.TransformBy(trans);
						b1.TransformBy(trans);
						b2.TransformBy(trans);

						dis=Math.Sqrt(Math.Pow(t2.X,2)+Math.Pow(t2.Y,2));
						sineAlpha=Math.Asin(t2.X/dis);
						//rotate around z
						if(t2.Y>0)
						{
							trans.Rotation(sineAlpha,Vector3D.AxisZ);
						}
						else
						{
							trans.Rotation(Math.PI-sineAlpha,Vector3D.AxisZ);
						}
						t1.TransformBy(trans);
						t2.TransformBy(trans);
						b1.TransformBy(trans);
						b2.TransformBy(trans);

						if (swapUpDown) 
						{
							dis = -b2.X;
						}
						else
						{
							dis = b2.X;
						}
						// The non-negative side advances the lower ring; otherwise the upper ring
						// advances. Each step appends one vertex and one triangle, and vertices
						// are appended again rather than shared with earlier triangles.
						if (	dis >= 0) 
						{
							tov.Add (tempLowerSort [tri2 + 1]); 
							tot.Add (new SmoothTriangle (offset, offset2, offset1));//Vertices order
							offset2 = offset1;
							tri2 = tri2 + 1;
							offset1 = offset1 + 1;       
						}   
						else   
						{
							tov.Add (tempUpper [tri1 + 1]);
							tot.Add (new SmoothTriangle (offset, offset2, offset1));
							offset = offset1;
							tri1 = tri1 + 1;
							offset1 = offset1 + 1;
						}
						// Reassigned on every step; the assignment after all layers is what the
						// added entity ends up with.
						surface.Vertices = tov.ToArray();
						surface.Triangles = tot.ToArray();
					}

					// Lower ring ran out first: remaining upper points fan onto the current lower
					// vertex, then the first upper and first lower points are appended again to
					// close the band.
					if (tri1 < (tempUpper.Count - 1))
					{
						for (int jj = tri1; jj < tempUpper.Count - 1; jj++)
						{
							tov.Add(tempUpper[tri1 + 1]);
							tot.Add(new SmoothTriangle(offset, offset2, offset1));
							offset = offset1;
							tri1 = tri1 + 1;
							offset1 = offset1 + 1;
						}
						//connect last point first array to first point first array
						tov.Add(tempUpper[0]);
						tot.Add(new SmoothTriangle(offset, offset2, offset1));
						offset = offset1;
						tri1 = tri1 + 1;
						offset1 = offset1 + 1;

						tov.Add(tempLowerSort[0]);//first point second array
						tot.Add(new SmoothTriangle(offset, offset2, offset1));
						offset2 = offset1;
						tri2 = tri2 + 1;
						offset1 = offset1 + 1;
					}
					// Upper ring ran out first: remaining lower points fan onto the current upper
					// vertex, and the band is closed the same way.
					if (tri2 < (tempLowerSort.Count - 1))
					{
						for (int jj = tri2; jj < tempLowerSort.Count - 1; jj++)
						{
							tov.Add(tempLowerSort[tri2 + 1]);
							tot.Add(new SmoothTriangle(offset, offset2, offset1));
							offset2 = offset1;
							tri2 = tri2 + 1;
							offset1 = offset1 + 1;
						}
						tov.Add(tempUpper[0]);//first point first array
						tot.Add(new SmoothTriangle(offset, offset2, offset1));
						offset = offset1;
						tri1 = tri1 + 1;
						offset1 = offset1 + 1;

						//connect last point second array to first point second array
						tov.Add(tempLowerSort[0]);
						tot.Add(new SmoothTriangle(offset, offset2, offset1));
						offset2 = offset1;
						tri2 = tri2 + 1;
						offset1 = offset1 + 1;
					}
				}
			}
			surface.Vertices = tov.ToArray();
			surface.Triangles = tot.ToArray();

			singleViewportLayout1.Entities.Add(surface, 1, Color.Cornsilk);

			// Volume is computed from the same vertex and triangle arrays, duplicated seam
			// vertices included, and shown as plain text.
			VolumeProperties vp = new VolumeProperties(surface.Vertices,surface.Triangles);

			MessageBox.Show(Convert.ToString(vp.Volume));
			singleViewportLayout1.Refresh();

		}
	}
}

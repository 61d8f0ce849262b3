/*
 * Reorients the 3D coordinates held in columns 2, 3 and 4 of dataGridView2 by brute-force angle
 * searches, and checks triangle pairs for crossing edges. Each menu handler copies the selected
 * rows into a scratch list. It turns that list one degree at a time through 361 steps while
 * scoring the spread along one axis. It then writes the winning rotation back into every grid row
 * but the last and calls RedrawCylinders. The grid is both input and output, so the handlers read
 * and overwrite the same cells, while the static searchThread scans a slice of a triangle list and
 * reports overlaps into a passed StringBuilder and per-triangle counters.
 */
using System.Collections.Generic;
using ObraTix.Polhemus.Fastrak;
using devDept.Eyeshot;
using devDept.Geometry;
using System;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using Point3D = devDept.Geometry.Point3D;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {    	
    	
    /// <summary>
    /// First finds the X-axis rotation that makes the selected points' Y spread smallest. On the
    /// points so turned, it then finds the Y-axis rotation that makes their X spread smallest. It
    /// shows both angles and applies them, X first, to every grid row but the last. With no rows
    /// selected each spread is 200000, which is never below the 100000 start, so both angles stay 0
    /// and the grid is only rewritten as doubles.
    /// </summary>
    private void verticalBySelectedPointsToolStripMenuItem_Click(object sender, EventArgs e)
    {
    	
    	List<Point3D> list = new List<Point3D>();
    	int i;
    	
    	Point3D p0;
    	
    	for (i=0; i<dataGridView2.RowCount-1; i++) {
    		if (dataGridView2.Rows[i].Selected)
    		{
    			p0 = new Point3D();
    			p0.X = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
    			p0.Y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
    			p0.Z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
    			list.Add(p0);
    		}
    	}
    		
    	
    	double pitch=1;
    	
    	double cos_p = Math.Cos(pitch/180*Math.PI);
    	double sin_p = Math.Sin(pitch/180*Math.PI);
    	
    	double x1=0, y1=0, z1=0;
    	double x, y, z;
    	
    	
    	// A spread of 100000 or more is never recorded, and the strict < keeps the first of equal
    	// spreads.
    	double min_diff = 100000;
    	int best_i = 0;
    	
    	
    	
    	// Each pass scores the points as they are and then turns them one more degree about X, so
    	// the score at index i belongs to a rotation of i degrees; index 360 repeats index 0 up to
    	// rounding.
    	for (i=0; i<=360; i++)
    	{
    		   		
	    	double min_y = 100000;
	    	double max_y = -100000;
	    	
	    	foreach (Point3D p in list)
	    	{
	    		x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		  		
	    		if (y < min_y)
	    			min_y = y;
	    		
	    		if (y > max_y)
	    			max_y = y;
	    	
	    	}
	    	
	    	double diff = Math.Abs(max_y - min_y);
	    	if (diff < min_diff)
	    	{
	    		min_diff = diff;
	    		best_i = i;
	    	}
	    	
	    	// Rotation about the X axis by +1 degree: y' = y cos - z sin, z' = y sin + z cos. Each
	    	// Point3D is changed in place, so the list carries the accumulated turn into the next
	    	// pass.
	    	foreach (Point3D p in list)
	    	{
	    	x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		x1 = x*1 + y*0 + z*0;
	    		y1 = x*0 + y*cos_p + z*(-sin_p);
	    		z1 = x*0 + y*sin_p + z*cos_p;     
	    		
	    		p.X = x1;
	    		p.Y = y1;
	    		p.Z = z1;    		
	    	}
    	
    	}
    	
    	
    	int best_yaw = 0;
    	
    	// The sweep left the points turned 361 degrees: the yaw is scored on them turned by best_i.
    	cos_p = Math.Cos((best_i - 361) * Math.PI / 180);
    	sin_p = Math.Sin((best_i - 361) * Math.PI / 180);
    	foreach (Point3D p in list)
    	{
    		y = p.Y;
    		p.Y = y * cos_p - p.Z * sin_p;
    		p.Z = y * sin_p + p.Z * cos_p;
    	}
    	// Back to the one-degree step for the second sweep.
    	cos_p = Math.Cos(pitch/180*Math.PI);
    	sin_p = Math.Sin(pitch/180*Math.PI);
    	
    	min_diff = 100000;
    	  	
    	// Same sweep as above but about the Y axis, scoring the X spread; it starts from the best
    	// X-axis turn, so the two angles are found in sequence, not jointly.
    	for (i=0; i<=360; i++)
    	{
    		   		
	    	double min_x = 100000;
	    	double max_x = -100000;
	    	
	    	foreach (Point3D p in list)
	    	{
	    		x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		  		
	    		if (x < min_x)
	    			min_x = x;
	    		
	    		if (x > max_x)
	    			max_x = x;
	    	
	    	}
	    	
	    	double diff = Math.Abs(max_x - min_x);
	    	if (diff < min_diff)
	    	{
	    		min_diff = diff;
	    		best_yaw = i;
	    	}
	    	
	    	foreach (Point3D p in list)
	    	{
	    	x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		// Rotation about Y: x' = x cos + z sin, z' = -x sin + z cos.
	    		x1 = x*cos_p + y*0 + z*sin_p;
	    		y1 = x*0 + y*1 + z*0;
	    		z1 = x*-sin_p + y*0 + z*cos_p;     
	    		
	    		p.X = x1;
	    		p.Y = y1;
	    		p.Z = z1;    		
	    	}
    	
    	}
    	
    	MessageBox.Show(Convert.ToString(best_i));
		MessageBox.Show(Convert.ToString(best_yaw));
		
		// The grid is rotated about X by best_i and written back before the Y pass reads it, so
		// the two turns compose in the order they were searched. For example, best_i = 30 gives
		// cos 0.866 and sin 0.5, so (0, 1, 0) becomes (0, 0.866, 0.5).
		cos_p = Math.Cos(best_i*Math.PI/180);
    	sin_p = Math.Sin(best_i*Math.PI/180);
    	
    		for (i=0; i<dataGridView2.RowCount-1; i++) {
    		
    			x = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
    			y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
    			z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
    			
    			x1 = x*1 + y*0 + z*0;
	    		y1 = x*0 + y*cos_p + z*(-sin_p);
	    		z1 = x*0 + y*sin_p + z*cos_p;   
				
				dataGridView2.Rows[i].Cells[2].Value = x1;
				dataGridView2.Rows[i].Cells[3].Value = y1;
				dataGridView2.Rows[i].Cells[4].Value = z1;
    			
    		}
   
    	
    	
    	
    	// Reads back the values just written, so this turn lands on top of the X-axis one.
    	cos_p = Math.Cos(best_yaw*Math.PI/180);
    	sin_p = Math.Sin(best_yaw*Math.PI/180);
    	
    		for (i=0; i<dataGridView2.RowCount-1; i++) {
    		
    			x = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
    			y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
    			z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
    			
    			x1 = x*cos_p + y*0 + z*sin_p;
	    		y1 = x*0 + y*1 + z*0;
	    		z1 = x*-sin_p + y*0 + z*cos_p;  
				
				dataGridView2.Rows[i].Cells[2].Value = x1;
				dataGridView2.Rows[i].Cells[3].Value = y1;
				dataGridView2.Rows[i].Cells[4].Value = z1;
    			
    		}
     RedrawCylinders(0,SelectedIDsList.IDlist,0);
    	
    }
    	
    	
    /// <summary>
    /// Finds the rotation about the Z axis, in whole degrees from 0 to 360, at which the selected
    /// points' X spread is smallest, and applies it to every grid row but the last. As in the
    /// handler above, an empty selection leaves the angle at 0.
    /// </summary>
    private void selectedPointsToNorthToolStripMenuItem_Click(object sender, EventArgs e)
    {
    	
    	List<Point3D> list = new List<Point3D>();
    	int i;
    	
    	Point3D p0;
    	
    	for (i=0; i<dataGridView2.RowCount-1; i++) {
    		if (dataGridView2.Rows[i].Selected)
    		{
    			p0 = new Point3D();
    			p0.X = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
    			p0.Y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
    			p0.Z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
    			list.Add(p0);
    		}
    	}
    		
    	
    	double pitch=1;
    	
    	double cos_p = Math.Cos(pitch/180*Math.PI);
    	double sin_p = Math.Sin(pitch/180*Math.PI);
    	
    	double x1=0, y1=0, z1=0;
    	double x, y, z;
    	
    	
    	double min_diff = 100000;
    	int best_i = 0;
    	
    	
    	
    	// Scores the X spread before each one-degree turn, so best_i is the turn in degrees that
    	// produced the smallest spread.
    	for (i=0; i<=360; i++)
    	{
    		   		
	    	double min_x = 100000;
	    	double max_x = -100000;
	    	
	    	foreach (Point3D p in list)
	    	{
	    		x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		  		
	    		if (x < min_x)
	    			min_x = x;
	    		
	    		if (x > max_x)
	    			max_x = x;
	    	
	    	}
	    	
	    	double diff = Math.Abs(max_x - min_x);
	    	if (diff < min_diff)
	    	{
	    		min_diff = diff;
	    		best_i = i;
	    	}
	    	
	    	foreach (Point3D p in list)
	    	{
	    	x = p.X;
	    		y = p.Y;
	    		z = p.Z;
	    		
	    		// Rotation about Z: x' = x cos - y sin, y' = x sin + y cos. For example, after 90
	    		// steps a point (1, 0, 0) sits at about (0, 1, 0).
	    		x1 = x*cos_p + y*(-sin_p) + z*0;
	    		y1 = x*sin_p + y*cos_p + z*0;
	    		z1 = x*0 + y*0 + z*1;     
	    		
	    		p.X = x1;
	    		p.Y = y1;
	    		p.Z = z1;    		
	    	}
    	
    	}
    	
    	
    	
    	// Applies the whole best_i turn at once instead of stepping, and to all rows rather than
    	// only the selected ones.
    	cos_p = Math.Cos(best_i*Math.PI/180);
    	sin_p = Math.Sin(best_i*Math.PI/180);
    	
    		for (i=0; i<dataGridView2.RowCount-1; i++) {
    		
    			x = Convert.ToDouble(dataGridView2.Rows[i].Cells[2].Value);
    			y = Convert.ToDouble(dataGridView2.Rows[i].Cells[3].Value);
    			z = Convert.ToDouble(dataGridView2.Rows[i].Cells[4].Value);
    			
    			x1 = x*cos_p + y*(-sin_p) + z*0;
	    		y1 = x*sin_p + y*cos_p + z*0;
	    		z1 = x*0 + y*0 + z*1;  
				
				dataGridView2.Rows[i].Cells[2].Value = x1;
				dataGridView2.Rows[i].Cells[3].Value = y1;
				dataGridView2.Rows[i].Cells[4].Value = z1;
    			
    		}
     
     RedrawCylinders(0,SelectedIDsList.IDlist,0);
    	
    }
    	
    	
    /// <summary>
    /// Tests each triangle index f from start to stop inclusive against every triangle in ft. Pairs
    /// that share no vertex, compared with ==, are checked for any edge of one crossing the other
    /// triangle, and each hit appends to constraint and raises ft[f].overlapCount. Because h covers
    /// the whole list, a pair is visited once from each side when both fall in scanned ranges, and
    /// each side counts it for itself. stop must be below ft.Count.
    /// </summary>
    static void searchThread(List<FullTriangle> ft, int start, int stop, int part, StringBuilder constraint)
    {
    	
    	bool con1=false, con2=false, con3=false;
		Segment3D s1 = new Segment3D();
		Point3D p = new Point3D();
    	
    	for (int f=start; f<=stop; f++)
    	{
    		for (int h=0; h < ft.Count; h++)
    		{
    			// Flags are reset per pair; each says whether that vertex of f matches any vertex
    			// of h.
    			con1=false; con2=false; con3=false;
    			if (ft[f].v1 == ft[h].v1 || ft[f].v1 == ft[h].v2 || ft[f].v1 ==  ft[h].v3)
    				con1=true;
    			if (ft[f].v2 == ft[h].v1 || ft[f].v2 == ft[h].v2 || ft[f].v2 ==  ft[h].v3)
    				con2=true;
    			if (ft[f].v3 == ft[h].v1 || ft[f].v3 == ft[h].v2 || ft[f].v3 ==  ft[h].v3)
    				con3=true;
    			
    			// Triangles touching at a vertex are skipped, so neighbours in a mesh are not
    			// reported.
    			if (f!=h && !(con1 || con2 || con3))   			    
    			{
    				bool found = false;
    				
    				// The segment and hit point are reused for all six tests, and all six run even
    				// after a hit; only whether any test hits is kept.
    				s1.P0 = ft[f].v1;
    				s1.P1 = ft[f].v2; 
    				
    				if (s1.IntersectWith(ft[h].v1,ft[h].v2,ft[h].v3, ref p))
    				{
    					found=true;
    				}
    				
    				s1.P0 = ft[f].v2;
    				s1.P1 = ft[f].v3; 
    				
    				if (s1.IntersectWith(ft[h].v1,ft[h].v2,ft[h].v3, ref p))
    				{
    					found=true;
    				}
    				
    				s1.P0 = ft[f].v3;
    				s1.P1 = ft[f].v1; 
    				
    				if (s1.IntersectWith( ft[h].v1, ft[h].v2, ft[h].v3, ref p))
    				{
    					found=true;
    				}
    				
    				// Edges of h are also tested against f, since a crossing may show from only
    				// one side.
    				s1.P0 = ft[h].v1;
    				s1.P1 = ft[h].v2; 
    				
    				if (s1.IntersectWith( ft[f].v1, ft[f].v2, ft[f].v3, ref p))
    				{
    					found=true;
    				}
    				
    				s1.P0 = ft[h].v2;
    				s1.P1 = ft[h].v3; 
    				
    				if (s1.IntersectWith(ft[f].v1, ft[f].v2, ft[f].v3, ref p))
    				{
    					found=true;
    				}
    				
    				s1.P0 = ft[h].v3;
    				s1.P1 = ft[h].v1; 
    				
    				if (s1.IntersectWith(ft[f].v1, ft[f].v2, ft[f].v3, ref p))
    				{
    					found=true;
    				}
    				
    				if (found)
    				{
    					// Records the pair as the ID of f, then the ID of h; only f's counter
    					// changes here.
    					constraint.Append(ft[f].ID + " overlaps " + ft[h].ID); 
    					
    					ft[f].overlapCount++;
    				}
    			}
    		}
    	}
    }
    	
    }
}

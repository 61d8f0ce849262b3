/*
 * Shared state and small data types for the main form: a converter that loads a delimited text
 * file into a DataSet, plain record classes for triangles, segments, layers and error values, two
 * preallocated colored-point buffers, and static holder classes whose properties and lists are
 * shared across the whole process. The converter turns the header line into uniquely named
 * columns, then adds each remaining row whose first field is not empty. The static holders start
 * at default values (zero or an empty list) and keep whatever is last assigned.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Linq;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using log4net;
using ObraTix.Polhemus.Fastrak;
using System.Drawing.Imaging;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    public partial class FormMain : Form
    {
        public static int Counter = 0;
        public static int PointsLayer = 0;
        private static readonly ILog log = LogManager.GetLogger(typeof(FormMain));
        public static double diameterToRemove = 0.5;

        public class TextToDataSet
        {
            public TextToDataSet()
            {

            }
            /// <summary>
            /// The delimiter string is split into characters, so each character is a separate
            /// separator; for example ", " splits on both comma and space. The header line must
            /// exist, because its fields become the column names.
            /// </summary>
            public static DataSet Convert(string File, String TableName, string delimiter)
            {
                //Create new DataSet
                DataSet ds = new DataSet();
                //reader to read into the file
                StreamReader reader = new StreamReader(File);
                //Seperate and create the columns; assumes that first row has all the columns
                string[] columns = reader.ReadLine().Split(delimiter.ToCharArray());

                ds.Tables.Add(TableName);
                //to make sure column is unique
                foreach (string col in columns)
                {
                    //boolean flag to ensure column's uniqueness
                    bool added = false;
                    // The suffix is always built from the original header name. A third "a" in
                    // "a,a,a" tries "a", then "a_1", then "a_2", giving columns a, a_1 and a_2.
                    string next = "";
                    int i = 0;
                    while (!added)
                    {
                        //build new column name to make sure its not replicated
                        string columnname = col + next;
                        // The characters are stripped after the suffix is joined, so headers such
                        // as "x#" and "x" clash, and the second becomes "x_1".
                        columnname = columnname.Replace("#", "");
                        columnname = columnname.Replace("'", "");
                        columnname = columnname.Replace("&", "");
                        if (!ds.Tables[TableName].Columns.Contains(columnname))
                        {
                            ds.Tables[TableName].Columns.Add(columnname);
                            added = true;

                        }
                        else
                        {
                            i++;
                            next = "_" + i.ToString();
                        }

                    }
                }
                //read rest of the file's data
                {
                    // Reading continues after the header line. The reader is closed before any row
                    // is parsed.
                    string x = reader.ReadToEnd();
                    reader.Close();
                    // Rows are split on '\r' and '\n', so a Windows line end leaves an empty piece
                    // between them.
                    string[] rows = x.Split("\r\n".ToCharArray());
                    foreach (string r in rows)
                    {
                        string[] fields = r.Split(delimiter.ToCharArray());
                        // This skips the empty pieces left between '\r' and '\n', and also blank
                        // lines. A row with more fields than columns makes Rows.Add throw. A row
                        // with fewer fields leaves the remaining columns at their defaults.
                        if (fields[0] != "")
                        {
                            ds.Tables[TableName].Rows.Add(fields);
                        }
                    }
                    return ds;
                }

            }
        }
        public class Treen
        {
            public string Name;
            public double xpos;
            public double ypos;
        }
        public class FullTriangle
        {
            public FullTriangle(string _ID, Point3D _v1, Point3D _v2, Point3D _v3)
            {
                ID = _ID;
                v1 = _v1;
                v2 = _v2;
                v3 = _v3;
            }

            public string ID { get; set; }
            public Point3D v1 { get; set; }
            public Point3D v2 { get; set; }
            public Point3D v3 { get; set; }
            /// <summary>
            /// The constructor does not set this, so it starts at 0.
            /// </summary>
            public int overlapCount { get; set; }
        }
        [Serializable]
        struct SegmentData
        {
            public uint id;
            public int year;
            public int LayerNumber;
            public string description;

            public SegmentData(uint id, int year, int LayerNumber, string description)
            {
                this.id = id;
                this.year = year;
                this.LayerNumber = LayerNumber;
                this.description = description;
            }
        }
        private class LLayers
        {
            public int Value { get; set; }
            public double avgheight { get; set; }
        }
        public class ErrorValue
        {
            public double error { get; set; }
            public double z { get; set; }
            public double azimuth { get; set; }
            public int AmountOfCameras { get; set; }
            public string Caption { get; set; }
        }

    /// <summary>
    /// Both buffers are allocated once with fixed lengths when the type initializes, and all
    /// FormMain instances share them.
    /// </summary>
    private static PointRGB[] coloredPoints = new PointRGB[2200000];
    private static PointRGB[] coloredPoints2 = new PointRGB[154670];
}
/// <summary>
/// Running totals held as static properties. They start at 0 and keep any value assigned until it
/// is overwritten.
/// </summary>
public static class ComparisonResults
{
    public static double totalDistance { get; set; }
    public static double totalSquareDistance { get; set; }
}
/// <summary>
/// Same shape as LayerNumber: a single Value plus a list that is created once and shared
/// process-wide.
/// </summary>
public static class ShapeVisualValue
{
    public static int Value { get; set; }
    public static List<int> LayersList = new List<int>();
}

public static class LayerNumber
{
    public static int Value { get; set; }
    public static List<int> LayersList = new List<int>();
}

public static class SelectedIDsList
{
    /// <summary>
    /// The list is created when the class initializes, so IDlist is not null unless something
    /// assigns null to it.
    /// </summary>
    public static List<uint> IDlist { get; set; } = new List<uint>();
}
public static class PollingData
{
    public static int SegmentCounter { get; set; }
    public static double Diameter { get; set; }
}
/// <summary>
/// Three static translation components that start at 0.
/// </summary>
public static class TransformationData
{
    public static double TranslateX { get; set; }
    public static double TranslateY { get; set; }
    public static double TranslateZ { get; set; }
}
}

// Stand-in for the Eyeshot CAD library: the viewport control and its scene (entities, layers,
// materials, grid), work units and files. A plain control: it draws a top view of the vertices.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    public enum actionType { SelectByPick, SelectVisibleByPick, SelectVisibleByPickWindow, SelectVisibleByBox, SelectZoomWindow, ZoomWindow, Pan }

    public enum viewType { Top }

    public enum colorMethodType { byLayer, byEntity }

    public enum meshNormalAveragingType { None, Averaged }

    public enum meshEdgeStyleType { None }

    public class Layer
    {
        public Layer(string name, Color color, string materialName)
        {
            Name = name; Color = color; MaterialName = materialName;
        }

        public string Name { get; }
        public Color Color { get; }
        public string MaterialName { get; }
        public bool Visible { get; set; } = true;
    }

    // Layer 0 is there from the start.
    public class LayerCollection : List<Layer>
    {
        public LayerCollection()
        {
            Add("Default", Color.Black, null);
        }

        public int Add(string name, Color color, string materialName)
        {
            Add(new Layer(name, color, materialName));
            return Count - 1;
        }
    }

    public class Material
    {
        public static readonly Material Silver = new Material("Silver", null);
        public static readonly Material StainlessSteel = new Material("StainlessSteel", null);
        public static readonly Material Magnesium = new Material("Magnesium", null);

        public Material(string name, Image image)
        {
            Name = name; Image = image;
        }

        public string Name { get; }
        public Image Image { get; }
        public float Shininess { get; set; }
        public double Poisson { get; set; }

        public override string ToString() => Name;
    }

    public class MaterialCollection : Dictionary<string, Material>
    {
        public void Add(string name, Image image)
        {
            this[name] = new Material(name, image);
        }
    }

    public class Grid
    {
        public bool Visible { get; set; }
        public bool AutoSize { get; set; }
    }

    public abstract class WorkUnit
    {
        protected internal abstract void DoWork();
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        public WorkCompletedEventArgs(WorkUnit workUnit)
        {
            WorkUnit = workUnit;
        }

        public WorkUnit WorkUnit { get; }
    }

    public class ViewportLayout : Control
    {
        public delegate void WorkCompletedEventHandler(object sender, WorkCompletedEventArgs e);

        public ViewportLayout()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        // Never raised: the program runs its work units with DoWork, which returns when they end.
        public event WorkCompletedEventHandler WorkCompleted;

        // Never raised: the plain view offers no picking.
        public event EventHandler SelectionChanged;

        public EntityList Entities { get; } = new EntityList();
        public LayerCollection Layers { get; } = new LayerCollection();
        public MaterialCollection Materials { get; } = new MaterialCollection();
        public Grid Grid { get; } = new Grid();
        public actionType ActionMode { get; set; }

        // No key is valid and none is made: the control stays unlicensed, says so on its face and
        // keeps working.
        public void Unlock(string key)
        {
        }

        // The plain view always shows the whole scene from the top.
        public void SetView(viewType view)
        {
            Invalidate();
        }

        public void ZoomFit()
        {
            Invalidate();
        }

        public void Clear()
        {
            Entities.Clear();
            Invalidate();
        }

        // Runs the unit to its end on the caller's thread.
        public void DoWork(WorkUnit unit)
        {
            unit.DoWork();
        }

        // The scene's meshes as Wavefront OBJ; separateObjects gives each mesh its own object.
        public void WriteOBJ(string fileName, bool separateObjects)
        {
            using (var w = new StreamWriter(fileName))
            {
                int offset = 1, n = 0;
                foreach (var m in Entities.OfType<Mesh>())
                {
                    if (separateObjects)
                        w.WriteLine("o mesh" + ++n);
                    foreach (var p in m.Vertices)
                        w.WriteLine(FormattableString.Invariant($"v {p.X:R} {p.Y:R} {p.Z:R}"));
                    foreach (var t in m.Triangles)
                        w.WriteLine($"f {t.V1 + offset} {t.V2 + offset} {t.V3 + offset}");
                    offset += m.Vertices.Length;
                }
            }
        }

        // The control's own image, scale times its size.
        public void WriteToFileRaster(int scale, string fileName, ImageFormat format)
        {
            using (var bmp = new Bitmap(Math.Max(1, Width * scale), Math.Max(1, Height * scale)))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.ScaleTransform(scale, scale);
                    Draw(g);
                }
                bmp.Save(fileName, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        // Each vertex of the visible entities as a dot, seen from the top and fitted to the control.
        private void Draw(Graphics g)
        {
            g.Clear(BackColor);
            var shown = Entities.Where(e => e.Visible && (e.LayerIndex >= Layers.Count || Layers[e.LayerIndex].Visible)).ToList();
            var all = shown.SelectMany(e => e.Vertices).ToList();
            if (all.Count > 0)
            {
                double x0 = all.Min(p => p.X), x1 = all.Max(p => p.X), y0 = all.Min(p => p.Y), y1 = all.Max(p => p.Y);
                double s = Math.Min((Width - 20) / Math.Max(x1 - x0, 1e-9), (Height - 20) / Math.Max(y1 - y0, 1e-9));
                foreach (var e in shown)
                {
                    var color = e.Selected ? Color.Orange : e.ColorMethod == colorMethodType.byEntity || e.LayerIndex >= Layers.Count ? e.Color : Layers[e.LayerIndex].Color;
                    using (var b = new SolidBrush(color))
                        foreach (var p in e.Vertices)
                            g.FillRectangle(b, (float)(10 + (p.X - x0) * s) - 1, (float)(Height - 10 - (p.Y - y0) * s) - 1, 2, 2);
                }
            }
            g.DrawString("Unlicensed", Font, Brushes.Red, 4, 4);
        }
    }

    // The single-view layout that the form's designer places.
    public class SingleViewportLayout : ViewportLayout
    {
    }
}

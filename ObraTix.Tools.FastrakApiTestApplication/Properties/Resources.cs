using System.Drawing;

namespace ObraTix.Tools.FastrakApiTestApplication.Properties
{
    /// <summary>
    /// Images of the program. The wood texture is a blank placeholder made in code.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap wood
        {
            get
            {
                Bitmap bitmap = new Bitmap(8, 8);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                }
                return bitmap;
            }
        }
    }
}

using System.Drawing;

namespace FireHoseGUI.Properties
{
    /// <summary>
    /// The program's images, embedded in the assembly. BranenoLogo is a blank placeholder until
    /// the logo art is added.
    /// </summary>
    internal class Resources
    {
        private static Bitmap branenoLogo = null;

        internal static Bitmap BranenoLogo
        {
            get
            {
                if (branenoLogo == null)
                {
                    branenoLogo = new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("FireHoseGUI.Properties.BranenoLogo.png"));
                }
                return branenoLogo;
            }
        }
    }
}

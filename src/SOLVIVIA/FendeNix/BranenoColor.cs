using System.Drawing;

namespace SOLVIVIA.FendeNix
{
    /// <summary>
    /// The colours shared by the FendeNix controls.
    /// </summary>
    public static class BranenoColor
    {
        public static readonly Color PriBlue = Color.FromArgb(0, 93, 170);
        public static readonly Color DeepBlue = Color.FromArgb(0, 62, 126);
        public static readonly Color PriGray = Color.FromArgb(68, 68, 68);
        public static readonly Color White = Color.White;
    }
}

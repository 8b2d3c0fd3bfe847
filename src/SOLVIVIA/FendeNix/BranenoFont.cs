using System.Drawing;

namespace SOLVIVIA.FendeNix
{
    /// <summary>
    /// The fonts shared by the FendeNix controls.
    /// </summary>
    public static class BranenoFont
    {
        public static readonly Font BranenoFontBold = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        public static readonly Font BranenoFontNormal = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
    }
}

/*
 * A grey status strip with a 2 px frame down its left side, along its bottom and up its right
 * side, in the same grey.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SOLVIVIA.FendeNix
{
    class BranenoStatus : StatusStrip
    {
        public BranenoStatus()
        {
            BackColor = BranenoColor.PriGray;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            // The rectangle is inset by one pixel at the left and two at the bottom, so the 2 px
            // pen stays within the strip.
            using (Pen pen = new Pen(BranenoColor.PriGray,2))
            using (GraphicsPath path = BranenoDrawing.GetBorderPath(new Rectangle(1,0,Width-2,Height-2), BranenoDrawing.BorderPath.BORDER_LEFT_BOTTOM_RIGHT))
                g.DrawPath(pen, path);
        }

    }
}

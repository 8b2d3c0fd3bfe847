using System.Windows.Forms;
using System.Drawing;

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
            // The 2px border is drawn in the strip's own back colour on the left, bottom and
            // right, inset by 1px so the pen width stays inside the control.
            g.DrawPath(new Pen(BranenoColor.PriGray,2), BranenoDrawing.GetBorderPath(new Rectangle(1,0,Width-2,Height-2), BranenoDrawing.BorderPath.BORDER_LEFT_BOTTOM_RIGHT));
        }

    }
}

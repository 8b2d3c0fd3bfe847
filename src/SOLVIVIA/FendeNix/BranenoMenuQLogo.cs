/*
 * A fixed 19×20 menu item that only paints a flat fill in its back colour, so its text and image
 * never show.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SOLVIVIA.FendeNix
{
    class BranenoMenuQLogo : ToolStripMenuItem
    {
        public BranenoMenuQLogo()
        {
            ForeColor = BranenoColor.PriBlue;
            BackColor = BranenoColor.PriBlue;

            // Size only sticks with AutoSize off; otherwise the item would resize itself to its
            // content.
            AutoSize = false;
            Size = new Size(19, 20);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // base.OnPaint is skipped, so this fill is all that is drawn.
            Graphics g = pevent.Graphics;
            using (SolidBrush fill = new SolidBrush(BackColor)) g.FillRectangle(fill, 0, 0, Width, Height);
        }



    }
}

/*
 * Draws a top-level menu item as bold white text centred on primary blue, with a white outline
 * while the pointer is over it. Enter and leave set a flag that OnPaint reads; OnPaint fills the
 * whole item first, so only this drawing shows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace SOLVIVIA.FendeNix
{
    class BranenoMenuItem : ToolStripMenuItem
    {

        private bool isMouseOver = false;

        public BranenoMenuItem()
        {
            Font = BranenoFont.BranenoFontBold;
            ForeColor = BranenoColor.White;
            BackColor = BranenoColor.PriBlue;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isMouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isMouseOver = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Width-1 and Height-1 keep the outline's right and bottom edges inside the item.
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);  // draw the border

            // The fill runs after base.OnPaint, so default item rendering is wiped and fully replaced
            // by this drawing.
            using (SolidBrush fill = new SolidBrush(BackColor)) g.FillRectangle(fill, 0, 0, Width, Height);
            // When not hovered, the outline uses the back colour, so it looks the same as no
            // outline.
            if (isMouseOver)
                g.DrawPath(new Pen(BranenoColor.White), BranenoDrawing.GetBorderPath(rect, BranenoDrawing.BorderPath.BORDER_ALL));
            else
                g.DrawPath(new Pen(BackColor), BranenoDrawing.GetBorderPath(rect, BranenoDrawing.BorderPath.BORDER_ALL));
            // Text is centred both ways in the same inset rectangle that the outline uses.
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, Font, new SolidBrush(ForeColor), rect, sf);
            g.SmoothingMode = SmoothingMode.Default;

        }

    }
}

/*
 * Draws a dropdown list item as grey text on white that turns to white text on primary blue while
 * the pointer is over it. Enter and leave set a hover flag and invalidate the item so the colour
 * change shows at once. OnPaint fills the item after base painting and draws the text itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SOLVIVIA.FendeNix
{
    class BranenoMenuListItem : ToolStripMenuItem
    {
        private bool isMouseOver = false;

        public BranenoMenuListItem()
        {
            Font = BranenoFont.BranenoFontNormal;
            ForeColor = BranenoColor.PriGray;
            BackColor = BranenoColor.White;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isMouseOver = true;
            // Without this repaint the hover colours would only show when the item happened to be
            // redrawn for another reason.
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isMouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Base painting is overwritten by filling the item's area. On hover, the colours flip to white text on blue;
        /// otherwise the item's own colours are used.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Inset by one pixel, matching the top-level item, though only the text is drawn into
            // it here.
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            // The own ForeColor is kept unless the hover branch below swaps it for white.
            Color cfont = ForeColor;
            if (isMouseOver)
            {
                using (SolidBrush fill = new SolidBrush(BranenoColor.PriBlue)) g.FillRectangle(fill, 0, 0, Width, Height);
                cfont = BranenoColor.White;
            }
            else
            {
                using (SolidBrush fill = new SolidBrush(BackColor)) g.FillRectangle(fill, 0, 0, Width, Height);
            }
 
            var sf = new StringFormat();
            // Near alignment left-aligns list entries, unlike the centred top-level items.
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, Font, new SolidBrush(cfont), rect, sf);
            g.SmoothingMode = SmoothingMode.Default;
        }

    }
}

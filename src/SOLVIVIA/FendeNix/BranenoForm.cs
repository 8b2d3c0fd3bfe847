/*
 * Makes a borderless white form that draws its own gray frame after the base painting. When a
 * modal instance is hidden before any result is set, its dialog ends as cancelled.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SOLVIVIA.FendeNix
{
    public class BranenoForm : Form
    {
        public BranenoForm()
        {
            // With no system border, the frame drawn in OnPaint is the only visible edge.
            FormBorderStyle = FormBorderStyle.None;
            this.BackColor = BranenoColor.White;
        }

        /// <summary>
        /// Shared by every instance: the pen is twice this wide and centred on a rectangle inset by
        /// it, so a value of 1 gives a 2-pixel stroke on a path starting at (1,1).
        /// </summary>
        public static int BranenoFormBorderHalfWidth = 1;

        /// <summary>
        /// A modal form hidden from its title strip ends its dialog as cancelled, as on Windows.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            // Checking for None keeps any result the code has already set.
            if (!Visible && Modal && DialogResult == DialogResult.None)
            {
                DialogResult = DialogResult.Cancel;
            }
            base.OnVisibleChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            Graphics g = pevent.Graphics;

            using (Pen pen = new Pen(BranenoColor.PriGray, BranenoFormBorderHalfWidth * 2))
            using (GraphicsPath path = BranenoDrawing.GetBorderPath(
                    new Rectangle(
                        BranenoFormBorderHalfWidth, 
                        BranenoFormBorderHalfWidth,
                        Width - BranenoFormBorderHalfWidth - 1,
                        Height - BranenoFormBorderHalfWidth - 1),
                    BranenoDrawing.BorderPath.BORDER_ALL))
                g.DrawPath(pen, path);
        }
    }
}

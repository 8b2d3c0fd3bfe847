using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SOLVIVIA.FendeNix
{
    public class BranenoButton : Button
    {
        public enum BranenoButtonType
        {
            QUALBUTTON_GRAY,
            QUALBUTTON_BLUE
        }

        private BranenoButtonType buttonColorType = BranenoButtonType.QUALBUTTON_GRAY;

        /// <summary>
        /// The colour of the button body; the text is always white.
        /// </summary>
        public BranenoButtonType ButtonColorType
        {
            get { return buttonColorType; }
            set { buttonColorType = value; Invalidate(); }
        }

        /// <summary>
        /// The base painting is covered by a rounded body in the back colour of the parent, so the
        /// flat white borders set by the designer never show. A disabled button is drawn light.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : BranenoColor.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Color body = buttonColorType == BranenoButtonType.QUALBUTTON_BLUE ? BranenoColor.PriBlue : BranenoColor.PriGray;
            if (!Enabled)
            {
                body = ControlPaint.Light(body);
            }
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            g.FillPath(new SolidBrush(body), BranenoDrawing.GetRoundRectangle(rect, 4));

            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, Font, new SolidBrush(BranenoColor.White), rect, sf);
            g.SmoothingMode = SmoothingMode.Default;
        }
    }
}

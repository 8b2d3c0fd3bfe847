/*
 * Turns a menu strip into the title bar of a borderless form: it draws a logo at the left and its
 * own exit and minimise boxes at the right, and makes the rest of the strip a drag handle for the
 * form. The box rectangles are rebuilt whenever the size changes. OnMouseMove sets two hover flags
 * and repaints, and OnPaint reads those flags to outline the box under the pointer in white.
 * OnMouseDown works on the containing form: it exits or hides it, minimises it, or posts a system
 * command that starts a window drag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using FireHoseGUI.Properties;

namespace SOLVIVIA.FendeNix
{
    class BranenoMenu : MenuStrip
    {
        public enum BranenoMenuStyle
        {
            BRANENO_MENU_NORMAL,
            BRANENO_MENU_EXIT_ONLY
        }

        private Rectangle ExitButtonRect;
        private Rectangle MinimumButtonRect;
        private bool isMouseOverMinimum = false;
        private bool isMouseOverClose = false;
        /// <summary>
        /// Chooses what the exit box does: true calls MainExit, false hides the containing form;
        /// only the bool constructor sets it.
        /// </summary>
        private bool isMainWindow = false;
        private BranenoMenuStyle MenuStyle = BranenoMenuStyle.BRANENO_MENU_NORMAL;

        const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Passed as wParam with WM_SYSCOMMAND in OnMouseDown to start dragging the form.
        /// </summary>
        const int SC_DRAGMOVE = 0xF017;

        /// <summary>
        /// Invoked by the exit box only when isMainWindow is true; while it is null, clicking exit
        /// on a main window does nothing.
        /// </summary>
        public MainExitCallback MainExit = null;

        [DllImport("user32", EntryPoint = "ReleaseCapture")]
        private static extern bool ReleaseCapture();

        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(int hWnd, int Msg, int wParam, int lParam);

        public BranenoMenu()
        {
            BackColor = BranenoColor.PriBlue;
            InitControlButtonRect();
        }

        public BranenoMenu(bool isMainWindow)
        {
            this.isMainWindow = isMainWindow;
            BackColor = BranenoColor.PriBlue;
            InitControlButtonRect();
        }

        public BranenoMenu(BranenoMenuStyle branenoMenuStyle)
        {
            MenuStyle = branenoMenuStyle;
            BackColor = BranenoColor.PriBlue;
            InitControlButtonRect();
        }

        /// <summary>
        /// Places two square boxes of side Height-1-4 at the right edge, 2 px apart; e.g. Width
        /// 200, Height 24 gives edge 19, exit at x 178 and minimise at x 157 (157+19+2=178). Every
        /// constructor calls it, and so does each resize.
        /// </summary>
        private void InitControlButtonRect()
        {
            int offset = 2;
            int edge = Height - 1 - (offset * 2);
            /* the setting of Exit Button */
            ExitButtonRect = new Rectangle(Width - 1 - edge - offset, Top + offset, edge, edge);
            /* the setting of Minimum Button */
            MinimumButtonRect = new Rectangle(Width - 1 - ((edge + offset) * 2), Top + offset, edge, edge);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Rebuilding before base.OnSizeChanged means SizeChanged handlers already see the new
            // box positions.
            InitControlButtonRect();
            base.OnSizeChanged(e);
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            Point p = new Point(mea.X, mea.Y);

            // Exit is tested first, but by the arithmetic above the two boxes never overlap, so
            // the order does not change the result.
            if (ExitButtonRect.Contains(p))
            {
                isMouseOverClose = true;
                isMouseOverMinimum = false;
            }
            else if (MinimumButtonRect.Contains(p))
            {
                isMouseOverClose = false;
                isMouseOverMinimum = true;
            }
            else
            {
                isMouseOverClose = false;
                isMouseOverMinimum = false;
            }
            // Repaints on every move so that a box's outline appears or clears as soon as the
            // pointer crosses it.
            Invalidate();
            base.OnMouseMove(mea);
        }

        protected override void OnMouseDown(MouseEventArgs mea)
        {
            // Assumes the strip sits in a Form, because the cast throws otherwise.
            Form form = (Form)GetContainerControl();
            Point p = new Point(mea.X, mea.Y);

            if (ExitButtonRect.Contains(p))
            {
                if (this.isMainWindow)
                {
                    if (MainExit != null)
                    {
                        MainExit();
                    }
                }
                else
                {
                    form.Hide();
                }
            }
            else if (MinimumButtonRect.Contains(p))
            {
                // The flags are cleared so that both boxes are drawn unhighlighted when the form
                // is restored.
                isMouseOverMinimum = false;
                isMouseOverClose = false;
                form.WindowState = FormWindowState.Minimized;
            }
            else
            {
                // Releasing the capture that the press gave this control lets the posted move
                // command take over the mouse; base.OnMouseDown runs only here, so presses on the
                // boxes never reach normal menu handling.
                ReleaseCapture();
                PostMessage(form.Handle.ToInt32(), WM_SYSCOMMAND, SC_DRAGMOVE, 0);
                base.OnMouseDown(mea);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect;
            foreach (ToolStripItem tsi in Items)
            {
                // Width-1 keeps each item's right separator line inside the item's own bounds.
                rect = new Rectangle(tsi.Bounds.Left, 0, tsi.Bounds.Width - 1, Height);
                g.DrawPath(new Pen(BranenoColor.White), BranenoDrawing.GetBorderPath(rect, BranenoDrawing.BorderPath.BORDER_RIGHT));
            }
            // Starting at x 1 with width Width-2 keeps the 2 px frame pen inside the strip.
            g.DrawPath(new Pen(BranenoColor.DeepBlue, 2), BranenoDrawing.GetBorderPath(new Rectangle(1, 0, Width-2, Height), BranenoDrawing.BorderPath.BORDER_LEFT_TOP_RIGHT));

            /* draw button Qlogo */
            g.DrawImage(Resources.BranenoLogo, 2, 2);
            /* draw button exit */
            if (isMouseOverClose)
            {
                g.DrawPath(new Pen(BranenoColor.White), BranenoDrawing.GetBorderPath(ExitButtonRect, BranenoDrawing.BorderPath.BORDER_ALL));
            }
            else
            {
                // Outlining in the back colour erases any white outline left from a hover.
                g.DrawPath(new Pen(BackColor), BranenoDrawing.GetBorderPath(ExitButtonRect, BranenoDrawing.BorderPath.BORDER_ALL));
            }
            g.FillPath(new SolidBrush(BranenoColor.White), BranenoDrawing.GetCross(ExitButtonRect, 3, 2));
            /* draw button minimum */
            if (isMouseOverMinimum)
            {
                g.DrawPath(new Pen(BranenoColor.White), BranenoDrawing.GetBorderPath(MinimumButtonRect, BranenoDrawing.BorderPath.BORDER_ALL));
            }
            else
            {
                g.DrawPath(new Pen(BackColor), BranenoDrawing.GetBorderPath(MinimumButtonRect, BranenoDrawing.BorderPath.BORDER_ALL));
            }
            g.FillPath(new SolidBrush(BranenoColor.White), BranenoDrawing.GetUnderLine(MinimumButtonRect, 3, 4));

            // Puts the default smoothing back on the shared Graphics after the anti-aliased
            // drawing.
            g.SmoothingMode = SmoothingMode.Default;

        }
    }
}

/*
 * A status strip label whose text colour is set to white.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SOLVIVIA.FendeNix
{
    class BranenoStatusLabel : ToolStripStatusLabel
    {
        public BranenoStatusLabel()
        {
            ForeColor = System.Drawing.Color.White;
        }
    }
}

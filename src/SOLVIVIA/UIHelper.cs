/*
 * Runs code on the thread that owns the control, through a blocking Invoke when called from
 * another thread.
 */
using System.Windows.Forms;

namespace SOLVIVIA
{
    public static class UIHelper
    {
        public static void InvokeOnUIifRequired(Control control, MethodInvoker code)   
        {
            if (control.InvokeRequired)
                control.Invoke(code);
            else
                code();
        }
    }
}

using System.Windows.Forms;

namespace PDFSplit
{
    /// <summary>
    /// Owner for message boxes that have no parent window: a form that is never shown but stays on
    /// top, so the message comes to the front.
    /// </summary>
    public class ForeWnd : Form
    {
        public ForeWnd()
        {
            TopMost = true;
        }
    }
}

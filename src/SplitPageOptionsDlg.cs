/*
 * The dialog lets the user choose how a PDF is split: by search text, by barcode, by a list of
 * chosen pages, or every N pages. The constructor stores the caller's values in public fields.
 * Load copies those fields into the radio buttons and text boxes, and OK copies the controls back
 * into the same fields, which the caller reads once the dialog returns OK. Cancel leaves the
 * fields as they were passed in. The radio handlers enable only the text box that belongs to the
 * chosen mode.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace PDFSplit
{
    public partial class SplitPageOptionsDlg : Form
    {
        public bool bChoosePages;
        public string choosePages = "";
        public string sEveryPage = "1";
        public bool bSearchText = true;
        public bool bSplitbarcodes;
        private string printer = "";
        private string printerAlt = "";
 
        /// <summary>
        /// The fields are set before InitializeComponent runs, and the controls receive these
        /// values only later, in Load.
        /// </summary>
        public SplitPageOptionsDlg(IntPtr parent, bool pbChoosePages, string pchoosePages, string psEveryPage,bool pbSearchText, 
            bool splitbarcodes, string printer, string printerAlt)
        {
            bChoosePages = pbChoosePages;
            choosePages = pchoosePages;
            sEveryPage = psEveryPage;
            this.bSearchText = pbSearchText;
            this.printer = printer;
            this.printerAlt = printerAlt;
            this.bSplitbarcodes = splitbarcodes;

            InitializeComponent();
        }

        /// <summary>
        /// All four radio buttons sit directly on the form, so at most one is checked. At most one
        /// of bChoosePages, bSearchText and bSplitbarcodes becomes true, and every-page mode is the
        /// case where all three are false. Both text boxes are saved whatever the mode.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.bChoosePages = this.rbChoosePages.Checked;
            this.choosePages = this.tbChoosePages.Text;
            this.sEveryPage = this.tbEveryPage.Text;
            bSearchText = this.rbSeachText.Checked;
            this.bSplitbarcodes = rbBarcode.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void SplitPageOptionsDlg_Load(object sender, EventArgs e)
        {
            // A non-empty printer name is appended to the title after a dash.
            if (printer.Length > 0)
            {
                this.Text = this.Text + " - " + printer;
            }
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.WindowState = FormWindowState.Normal;
            // Search text takes priority over barcodes, and barcodes over the page modes. For
            // example, if bSearchText and bSplitbarcodes are both true, search text is shown as
            // selected.
            if (bSearchText)
            {
                rbBarcode.Checked = false;
                rbSeachText.Checked = true;
                rbChoosePages.Checked = false;
                rbEveryPage.Checked = false;
                tbChoosePages.Enabled = false;
                tbEveryPage.Enabled = false;
            }
            else if (bSplitbarcodes)
            {
                rbBarcode.Checked = true;
                rbSeachText.Checked = false;
                rbChoosePages.Checked = false;
                rbEveryPage.Checked = false;
                tbChoosePages.Enabled = false;
                tbEveryPage.Enabled = false;
            }
            else
            {
                rbBarcode.Checked = false;
                // When bChoosePages is false, every-page mode is selected. Setting Checked here
                // also fires the matching CheckedChanged handler, which focuses that box.
                rbChoosePages.Checked = bChoosePages;
                rbEveryPage.Checked = !bChoosePages;
                if (rbChoosePages.Checked)
                {
                    tbChoosePages.Enabled = true;
                    tbEveryPage.Enabled = false;
                }
                else
                {
                    tbChoosePages.Enabled = false;
                    tbEveryPage.Enabled = true;
                }

            }
            // Text is filled in whatever the mode, so a disabled box still shows its previous
            // value.
            tbChoosePages.Text = choosePages;
            tbEveryPage.Text = sEveryPage;

            // Activation is deferred about 300 ms so the dialog comes to the front after it is
            // shown; the timer stops itself after one tick and is released when the dialog closes.
            Timer timerSetActive = new Timer();
            this.FormClosed += (fs, fe) => timerSetActive.Dispose();
            timerSetActive.Tick += (ts, te) =>
            {
                (ts as Timer).Stop();
                SetForegroundWindow(this.Handle);
                SetActiveWindow(this.Handle);
            };
            timerSetActive.Interval = 300;
            timerSetActive.Start();
        }


        private void rbChoosePages_CheckedChanged(object sender, EventArgs e)
        {
            if (rbChoosePages.Checked)
            {
                tbChoosePages.Enabled = true;
                tbEveryPage.Enabled = false;
                tbChoosePages.Focus();
                tbChoosePages.SelectAll();
            }
        }

        private void rbEveryPage_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEveryPage.Checked)
            {
                tbChoosePages.Enabled = false;
                tbEveryPage.Enabled = true;
                tbEveryPage.Focus();
                tbEveryPage.SelectAll();
            }
        }
        [DllImport("user32.dll")]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        [DllImport("user32.dll")]
        public static extern int SetActiveWindow(IntPtr handle);

        [DllImport("user32.dll")]
        public static extern int SetForegroundWindow(IntPtr handle);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hChild, IntPtr hParent);

        private void tbChoosePages_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar))
            {
                // Digits, comma, space and backspace are allowed, so a list such as "1, 4,7" can
                // be typed. Setting Handled swallows any other key.
                bool nonNumberEntered = (e.KeyChar == ',' || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Space);
                if (!nonNumberEntered)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbEveryPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar))
            {
                // Only digits and backspace are accepted, so this box holds a plain count with no
                // separators. It can still be left empty.
                bool nonNumberEntered = (e.KeyChar == (char)Keys.Back);
                if (!nonNumberEntered)
                {
                    e.Handled = true;
                }
            }
        }

        private void rbSeachText_CheckedChanged(object sender, EventArgs e)
        {
            // Both page text boxes are disabled because search-text mode uses neither of them.
            if (rbSeachText.Checked)
            {
                tbChoosePages.Enabled = false;
                tbEveryPage.Enabled = false;
            }
        }
    }

}

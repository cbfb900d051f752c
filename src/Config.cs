/*
 * Loads one printer's settings into cfg, copies them into the controls, and on OK checks them,
 * copies them back and writes them out. Config_Load, which runs on the form's Load event, builds
 * cfg.key from printerAlt before reading, so the constructor must have stored the printer fields
 * first. cfg is the only state shared between loading and saving. Cancel closes without writing
 * anything.
 */
using System;
using System.Windows.Forms;

namespace PDFSplit
{
    /// <summary>
    /// Edits the settings that a split run reads for one printer, stored under
    /// MyUtils.regPath\&lt;printer alt name&gt;.
    /// </summary>
    public partial class Config : Form
    {
        /// <summary>
        /// Any cfg field this form does not set keeps the value ReadReg gave it when OK writes it
        /// back.
        /// </summary>
        private ConfigParams cfg = new ConfigParams();
        private string printer = "";
        private string printerAlt = "";
        private bool freePrinter;

        public Config(IntPtr parent, string lang, string printer, string printerAlt, bool freePrinter)
        {
            this.printer = printer;
            this.printerAlt = printerAlt;
            this.freePrinter = freePrinter;

            InitializeComponent();
        }

        private void Config_Load(object sender, EventArgs e)
        {
            this.Text = PDFSplit.Properties.Resources.pluginTitle;
            if (printer.Length > 0)
                this.Text = this.Text + " - " + printer;

            // For an alt name "P1", the key is MyUtils.regPath + "\P1". It stays on cfg for the
            // WriteReg in buttonOk_Click.
            cfg.key = MyUtils.regPath + "\\" + printerAlt;
            cfg.ReadReg(freePrinter);

            tbFolderStart.Text = cfg.folderStart;
            tbFolderEnd.Text = cfg.folderEnd;
            tbNameStart.Text = cfg.nameStart;
            tbNameEnd.Text = cfg.nameEnd;
            cbAsk.Checked = cfg.b_ask;
            cbShowDialogOptions.Checked = cfg.bShowDialogOptions;
            cbShowErrors.Checked = cfg.bShowErrors;
            // If splitUsing is none of these three, no radio is checked, and OK then takes the
            // barcode branch.
            rbSearchText.Checked = cfg.splitUsing == SplitByCase.textDelimiters;
            rbPageNumbers.Checked = cfg.splitUsing == SplitByCase.pageNumbers;
            rbBarcodes.Checked = cfg.splitUsing == SplitByCase.barcodes;
            rbChoosePages.Checked = cfg.bChoosePages;
            // These two are set as opposites, so exactly one page option is always checked.
            rbEveryPage.Checked = !cfg.bChoosePages;
            tbChoosePages.Text = cfg.choosePages;
            tbEveryPage.Text = cfg.everyPage.ToString();

            // Every enum value is listed, and it is checked when RecognizeTypes holds an entry of
            // that Type. OK copies the checked Barcode1DTag items back.
            foreach (GdPicture10.Barcode1DReaderType type in Enum.GetValues(typeof(GdPicture10.Barcode1DReaderType)))
            {
                bool stored = cfg.RecognizeTypes.Exists(t => t.Type == type);
                clbBarcodes.Items.Add(new Barcode1DTag(type), stored);
            }
        }

        /// <summary>
        /// Checks only the fields that the chosen split mode needs, by the rules a split run applies.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            int everyPage = 0;
            // Empty or non-numeric text such as "3x" leaves 0, which the page check treats as
            // invalid.
            int.TryParse(tbEveryPage.Text, out everyPage);
            // The check below and the stored value both use this result, not the raw text.
            string choosePages = cfg.GetPages(tbChoosePages.Text);

            // Only the first failing control is reported. Its Text names the field in the message.
            Control invalid = null;
            if (rbSearchText.Checked)
            {
                if (tbFolderStart.Text.Trim().Length == 0)
                    invalid = labelFolderStart;
                else if (tbNameEnd.Text.Trim().Length == 0)
                    invalid = labelNameEnd;
            }
            else if (rbPageNumbers.Checked)
            {
                // Only the checked page option is tested, so a bad Every N box does not block
                // Chosen pages.
                if (rbChoosePages.Checked && choosePages.Length == 0)
                    invalid = rbChoosePages;
                else if (rbEveryPage.Checked && everyPage <= 0)
                    invalid = rbEveryPage;
            }
            else if (clbBarcodes.CheckedItems.Count == 0)
                invalid = labelBarcodes;

            if (invalid != null)
            {
                // TrimEnd turns "Folder start:" into "Folder start". The return keeps the form
                // open without writing.
                MessageBox.Show(this, PDFSplit.Properties.Resources.InvalidField + " " + invalid.Text.TrimEnd(':'), PDFSplit.Properties.Resources.pluginTitle);
                return;
            }

            cfg.folderStart = tbFolderStart.Text.Trim();
            cfg.folderEnd = tbFolderEnd.Text.Trim();
            cfg.nameStart = tbNameStart.Text.Trim();
            cfg.nameEnd = tbNameEnd.Text.Trim();
            cfg.b_ask = cbAsk.Checked;
            cfg.bShowDialogOptions = cbShowDialogOptions.Checked;
            cfg.bShowErrors = cbShowErrors.Checked;
            if (rbSearchText.Checked)
                cfg.splitUsing = SplitByCase.textDelimiters;
            else if (rbPageNumbers.Checked)
                cfg.splitUsing = SplitByCase.pageNumbers;
            else
                cfg.splitUsing = SplitByCase.barcodes;
            cfg.bChoosePages = rbChoosePages.Checked;
            cfg.choosePages = choosePages;
            // A non-positive or unreadable N keeps the stored value instead of overwriting it.
            if (everyPage > 0)
                cfg.everyPage = everyPage;
            // Clearing first replaces the list rather than merging it, so unchecked types are
            // dropped.
            cfg.RecognizeTypes.Clear();
            foreach (Barcode1DTag tag in clbBarcodes.CheckedItems)
                cfg.RecognizeTypes.Add(tag);
            cfg.WriteReg();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

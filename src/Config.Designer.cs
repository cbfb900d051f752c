namespace PDFSplit
{
    partial class Config
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelFolderStart = new System.Windows.Forms.Label();
            this.tbFolderStart = new System.Windows.Forms.TextBox();
            this.labelFolderEnd = new System.Windows.Forms.Label();
            this.tbFolderEnd = new System.Windows.Forms.TextBox();
            this.labelNameStart = new System.Windows.Forms.Label();
            this.tbNameStart = new System.Windows.Forms.TextBox();
            this.labelNameEnd = new System.Windows.Forms.Label();
            this.tbNameEnd = new System.Windows.Forms.TextBox();
            this.cbAsk = new System.Windows.Forms.CheckBox();
            this.cbShowDialogOptions = new System.Windows.Forms.CheckBox();
            this.cbShowErrors = new System.Windows.Forms.CheckBox();
            this.gbSplitBy = new System.Windows.Forms.GroupBox();
            this.rbSearchText = new System.Windows.Forms.RadioButton();
            this.rbPageNumbers = new System.Windows.Forms.RadioButton();
            this.rbBarcodes = new System.Windows.Forms.RadioButton();
            this.gbPages = new System.Windows.Forms.GroupBox();
            this.rbChoosePages = new System.Windows.Forms.RadioButton();
            this.tbChoosePages = new System.Windows.Forms.TextBox();
            this.rbEveryPage = new System.Windows.Forms.RadioButton();
            this.tbEveryPage = new System.Windows.Forms.TextBox();
            this.labelBarcodes = new System.Windows.Forms.Label();
            this.clbBarcodes = new System.Windows.Forms.CheckedListBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.gbSplitBy.SuspendLayout();
            this.gbPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFolderStart
            // 
            this.labelFolderStart.AutoSize = true;
            this.labelFolderStart.Location = new System.Drawing.Point(12, 15);
            this.labelFolderStart.Name = "labelFolderStart";
            this.labelFolderStart.TabIndex = 0;
            this.labelFolderStart.Text = "Folder start:";
            // 
            // tbFolderStart
            // 
            this.tbFolderStart.Location = new System.Drawing.Point(130, 12);
            this.tbFolderStart.Name = "tbFolderStart";
            this.tbFolderStart.Size = new System.Drawing.Size(280, 20);
            this.tbFolderStart.TabIndex = 1;
            // 
            // labelFolderEnd
            // 
            this.labelFolderEnd.AutoSize = true;
            this.labelFolderEnd.Location = new System.Drawing.Point(12, 41);
            this.labelFolderEnd.Name = "labelFolderEnd";
            this.labelFolderEnd.TabIndex = 2;
            this.labelFolderEnd.Text = "Folder end:";
            // 
            // tbFolderEnd
            // 
            this.tbFolderEnd.Location = new System.Drawing.Point(130, 38);
            this.tbFolderEnd.Name = "tbFolderEnd";
            this.tbFolderEnd.Size = new System.Drawing.Size(280, 20);
            this.tbFolderEnd.TabIndex = 3;
            // 
            // labelNameStart
            // 
            this.labelNameStart.AutoSize = true;
            this.labelNameStart.Location = new System.Drawing.Point(12, 67);
            this.labelNameStart.Name = "labelNameStart";
            this.labelNameStart.TabIndex = 4;
            this.labelNameStart.Text = "Name start:";
            // 
            // tbNameStart
            // 
            this.tbNameStart.Location = new System.Drawing.Point(130, 64);
            this.tbNameStart.Name = "tbNameStart";
            this.tbNameStart.Size = new System.Drawing.Size(280, 20);
            this.tbNameStart.TabIndex = 5;
            // 
            // labelNameEnd
            // 
            this.labelNameEnd.AutoSize = true;
            this.labelNameEnd.Location = new System.Drawing.Point(12, 93);
            this.labelNameEnd.Name = "labelNameEnd";
            this.labelNameEnd.TabIndex = 6;
            this.labelNameEnd.Text = "Name end:";
            // 
            // tbNameEnd
            // 
            this.tbNameEnd.Location = new System.Drawing.Point(130, 90);
            this.tbNameEnd.Name = "tbNameEnd";
            this.tbNameEnd.Size = new System.Drawing.Size(280, 20);
            this.tbNameEnd.TabIndex = 7;
            // 
            // cbAsk
            // 
            this.cbAsk.AutoSize = true;
            this.cbAsk.Location = new System.Drawing.Point(12, 120);
            this.cbAsk.Name = "cbAsk";
            this.cbAsk.TabIndex = 8;
            this.cbAsk.Text = "Ask for a file name when nothing is split";
            // 
            // cbShowDialogOptions
            // 
            this.cbShowDialogOptions.AutoSize = true;
            this.cbShowDialogOptions.Location = new System.Drawing.Point(12, 143);
            this.cbShowDialogOptions.Name = "cbShowDialogOptions";
            this.cbShowDialogOptions.TabIndex = 9;
            this.cbShowDialogOptions.Text = "Show the split options before splitting";
            // 
            // cbShowErrors
            // 
            this.cbShowErrors.AutoSize = true;
            this.cbShowErrors.Location = new System.Drawing.Point(12, 166);
            this.cbShowErrors.Name = "cbShowErrors";
            this.cbShowErrors.TabIndex = 10;
            this.cbShowErrors.Text = "Show errors";
            // 
            // gbSplitBy
            // 
            this.gbSplitBy.Controls.Add(this.rbSearchText);
            this.gbSplitBy.Controls.Add(this.rbPageNumbers);
            this.gbSplitBy.Controls.Add(this.rbBarcodes);
            this.gbSplitBy.Location = new System.Drawing.Point(12, 192);
            this.gbSplitBy.Name = "gbSplitBy";
            this.gbSplitBy.Size = new System.Drawing.Size(190, 100);
            this.gbSplitBy.TabIndex = 11;
            this.gbSplitBy.Text = "Split at";
            // 
            // rbSearchText
            // 
            this.rbSearchText.AutoSize = true;
            this.rbSearchText.Location = new System.Drawing.Point(10, 20);
            this.rbSearchText.Name = "rbSearchText";
            this.rbSearchText.TabIndex = 0;
            this.rbSearchText.Text = "Search text";
            // 
            // rbPageNumbers
            // 
            this.rbPageNumbers.AutoSize = true;
            this.rbPageNumbers.Location = new System.Drawing.Point(10, 43);
            this.rbPageNumbers.Name = "rbPageNumbers";
            this.rbPageNumbers.TabIndex = 1;
            this.rbPageNumbers.Text = "Page numbers";
            // 
            // rbBarcodes
            // 
            this.rbBarcodes.AutoSize = true;
            this.rbBarcodes.Location = new System.Drawing.Point(10, 66);
            this.rbBarcodes.Name = "rbBarcodes";
            this.rbBarcodes.TabIndex = 2;
            this.rbBarcodes.Text = "Barcodes";
            // 
            // gbPages
            // 
            this.gbPages.Controls.Add(this.rbChoosePages);
            this.gbPages.Controls.Add(this.tbChoosePages);
            this.gbPages.Controls.Add(this.rbEveryPage);
            this.gbPages.Controls.Add(this.tbEveryPage);
            this.gbPages.Location = new System.Drawing.Point(212, 192);
            this.gbPages.Name = "gbPages";
            this.gbPages.Size = new System.Drawing.Size(198, 100);
            this.gbPages.TabIndex = 12;
            this.gbPages.Text = "Page numbers";
            // 
            // rbChoosePages
            // 
            this.rbChoosePages.AutoSize = true;
            this.rbChoosePages.Location = new System.Drawing.Point(10, 20);
            this.rbChoosePages.Name = "rbChoosePages";
            this.rbChoosePages.TabIndex = 0;
            this.rbChoosePages.Text = "Chosen pages:";
            // 
            // tbChoosePages
            // 
            this.tbChoosePages.Location = new System.Drawing.Point(10, 46);
            this.tbChoosePages.Name = "tbChoosePages";
            this.tbChoosePages.Size = new System.Drawing.Size(178, 20);
            this.tbChoosePages.TabIndex = 1;
            // 
            // rbEveryPage
            // 
            this.rbEveryPage.AutoSize = true;
            this.rbEveryPage.Location = new System.Drawing.Point(10, 72);
            this.rbEveryPage.Name = "rbEveryPage";
            this.rbEveryPage.TabIndex = 2;
            this.rbEveryPage.Text = "Every N pages:";
            // 
            // tbEveryPage
            // 
            this.tbEveryPage.Location = new System.Drawing.Point(130, 71);
            this.tbEveryPage.Name = "tbEveryPage";
            this.tbEveryPage.Size = new System.Drawing.Size(58, 20);
            this.tbEveryPage.TabIndex = 3;
            // 
            // labelBarcodes
            // 
            this.labelBarcodes.AutoSize = true;
            this.labelBarcodes.Location = new System.Drawing.Point(12, 297);
            this.labelBarcodes.Name = "labelBarcodes";
            this.labelBarcodes.TabIndex = 13;
            this.labelBarcodes.Text = "Barcode types:";
            // 
            // clbBarcodes
            // 
            this.clbBarcodes.Location = new System.Drawing.Point(130, 297);
            this.clbBarcodes.Name = "clbBarcodes";
            this.clbBarcodes.Size = new System.Drawing.Size(280, 79);
            this.clbBarcodes.TabIndex = 14;
            this.clbBarcodes.CheckOnClick = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(254, 387);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 15;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(335, 387);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Config
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(422, 422);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.clbBarcodes);
            this.Controls.Add(this.labelBarcodes);
            this.Controls.Add(this.gbPages);
            this.Controls.Add(this.gbSplitBy);
            this.Controls.Add(this.cbShowErrors);
            this.Controls.Add(this.cbShowDialogOptions);
            this.Controls.Add(this.cbAsk);
            this.Controls.Add(this.tbNameEnd);
            this.Controls.Add(this.labelNameEnd);
            this.Controls.Add(this.tbNameStart);
            this.Controls.Add(this.labelNameStart);
            this.Controls.Add(this.tbFolderEnd);
            this.Controls.Add(this.labelFolderEnd);
            this.Controls.Add(this.tbFolderStart);
            this.Controls.Add(this.labelFolderStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Config";
            this.Load += new System.EventHandler(this.Config_Load);
            this.gbSplitBy.ResumeLayout(false);
            this.gbSplitBy.PerformLayout();
            this.gbPages.ResumeLayout(false);
            this.gbPages.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFolderStart;
        private System.Windows.Forms.TextBox tbFolderStart;
        private System.Windows.Forms.Label labelFolderEnd;
        private System.Windows.Forms.TextBox tbFolderEnd;
        private System.Windows.Forms.Label labelNameStart;
        private System.Windows.Forms.TextBox tbNameStart;
        private System.Windows.Forms.Label labelNameEnd;
        private System.Windows.Forms.TextBox tbNameEnd;
        private System.Windows.Forms.CheckBox cbAsk;
        private System.Windows.Forms.CheckBox cbShowDialogOptions;
        private System.Windows.Forms.CheckBox cbShowErrors;
        private System.Windows.Forms.GroupBox gbSplitBy;
        private System.Windows.Forms.RadioButton rbSearchText;
        private System.Windows.Forms.RadioButton rbPageNumbers;
        private System.Windows.Forms.RadioButton rbBarcodes;
        private System.Windows.Forms.GroupBox gbPages;
        private System.Windows.Forms.RadioButton rbChoosePages;
        private System.Windows.Forms.TextBox tbChoosePages;
        private System.Windows.Forms.RadioButton rbEveryPage;
        private System.Windows.Forms.TextBox tbEveryPage;
        private System.Windows.Forms.Label labelBarcodes;
        private System.Windows.Forms.CheckedListBox clbBarcodes;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}

namespace PDFSplit
{
    partial class SplitPageOptionsDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitPageOptionsDlg));
            this.buttonOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbChoosePages = new System.Windows.Forms.TextBox();
            this.rbChoosePages = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.tbEveryPage = new System.Windows.Forms.TextBox();
            this.rbEveryPage = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.rbSeachText = new System.Windows.Forms.RadioButton();
            this.rbBarcode = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tbChoosePages
            // 
            resources.ApplyResources(this.tbChoosePages, "tbChoosePages");
            this.tbChoosePages.Name = "tbChoosePages";
            this.tbChoosePages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbChoosePages_KeyPress);
            // 
            // rbChoosePages
            // 
            resources.ApplyResources(this.rbChoosePages, "rbChoosePages");
            this.rbChoosePages.Name = "rbChoosePages";
            this.rbChoosePages.UseVisualStyleBackColor = true;
            this.rbChoosePages.CheckedChanged += new System.EventHandler(this.rbChoosePages_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbEveryPage
            // 
            resources.ApplyResources(this.tbEveryPage, "tbEveryPage");
            this.tbEveryPage.Name = "tbEveryPage";
            this.tbEveryPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEveryPage_KeyPress);
            // 
            // rbEveryPage
            // 
            resources.ApplyResources(this.rbEveryPage, "rbEveryPage");
            this.rbEveryPage.Name = "rbEveryPage";
            this.rbEveryPage.UseVisualStyleBackColor = true;
            this.rbEveryPage.CheckedChanged += new System.EventHandler(this.rbEveryPage_CheckedChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // rbSeachText
            // 
            resources.ApplyResources(this.rbSeachText, "rbSeachText");
            this.rbSeachText.Checked = true;
            this.rbSeachText.Name = "rbSeachText";
            this.rbSeachText.TabStop = true;
            this.rbSeachText.UseVisualStyleBackColor = true;
            this.rbSeachText.CheckedChanged += new System.EventHandler(this.rbSeachText_CheckedChanged);
            // 
            // rbBarcode
            // 
            resources.ApplyResources(this.rbBarcode, "rbBarcode");
            this.rbBarcode.Name = "rbBarcode";
            this.rbBarcode.TabStop = true;
            this.rbBarcode.UseVisualStyleBackColor = true;
            // 
            // SplitPageOptionsDlg
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.rbBarcode);
            this.Controls.Add(this.rbSeachText);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbChoosePages);
            this.Controls.Add(this.rbChoosePages);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbEveryPage);
            this.Controls.Add(this.rbEveryPage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplitPageOptionsDlg";
            this.Load += new System.EventHandler(this.SplitPageOptionsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbChoosePages;
        private System.Windows.Forms.RadioButton rbChoosePages;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbEveryPage;
        private System.Windows.Forms.RadioButton rbEveryPage;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton rbSeachText;
        private System.Windows.Forms.RadioButton rbBarcode;
    }
}

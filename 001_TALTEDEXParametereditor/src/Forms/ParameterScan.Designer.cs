namespace TALTEDEX.Parametereditor.Forms
{
    partial class ParameterScan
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ListBoxDevices = new System.Windows.Forms.ListBox();
            this.ButtonScan = new System.Windows.Forms.Button();
            this.LabelResult = new System.Windows.Forms.Label();
            this.ListBoxMnemonik = new System.Windows.Forms.ListBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ListBoxDevices
            // 
            this.ListBoxDevices.Location = new System.Drawing.Point(12, 12);
            this.ListBoxDevices.Name = "ListBoxDevices";
            this.ListBoxDevices.Size = new System.Drawing.Size(300, 69);
            this.ListBoxDevices.SelectedIndexChanged += new System.EventHandler(this.ListBoxDevices_SelectedIndexChanged);
            // 
            // ButtonScan
            // 
            this.ButtonScan.Location = new System.Drawing.Point(237, 90);
            this.ButtonScan.Name = "ButtonScan";
            this.ButtonScan.Size = new System.Drawing.Size(75, 23);
            this.ButtonScan.Text = "Scan";
            this.ButtonScan.Click += new System.EventHandler(this.ButtonScan_Click);
            // 
            // LabelResult
            // 
            this.LabelResult.Location = new System.Drawing.Point(12, 95);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(219, 18);
            this.LabelResult.Text = "Select a device and scan it";
            // 
            // ListBoxMnemonik
            // 
            this.ListBoxMnemonik.Location = new System.Drawing.Point(12, 122);
            this.ListBoxMnemonik.Name = "ListBoxMnemonik";
            this.ListBoxMnemonik.Size = new System.Drawing.Size(300, 134);
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Enabled = false;
            this.ButtonOK.Location = new System.Drawing.Point(156, 266);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.Text = "OK";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(237, 266);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.Text = "Cancel";
            // 
            // ParameterScan
            // 
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(324, 301);
            this.Controls.Add(this.ListBoxDevices);
            this.Controls.Add(this.ButtonScan);
            this.Controls.Add(this.LabelResult);
            this.Controls.Add(this.ListBoxMnemonik);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan device for parameters";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox ListBoxDevices;
        private System.Windows.Forms.Button ButtonScan;
        private System.Windows.Forms.Label LabelResult;
        private System.Windows.Forms.ListBox ListBoxMnemonik;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}

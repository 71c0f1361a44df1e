namespace TALTEDEX.Parametereditor.Forms
{
    partial class EditSubstitutionalTexts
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
            this.DataGridViewTexte = new System.Windows.Forms.DataGridView();
            this.ColumnParameterID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewTexte)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridViewTexte
            // 
            this.DataGridViewTexte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DataGridViewTexte.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnParameterID,
            this.ColumnDeviceText,
            this.ColumnText});
            this.DataGridViewTexte.Location = new System.Drawing.Point(12, 12);
            this.DataGridViewTexte.Name = "DataGridViewTexte";
            this.DataGridViewTexte.Size = new System.Drawing.Size(460, 300);
            // 
            // ColumnParameterID
            // 
            this.ColumnParameterID.HeaderText = "Parameter ID";
            this.ColumnParameterID.Name = "ColumnParameterID";
            this.ColumnParameterID.Width = 90;
            // 
            // ColumnDeviceText
            // 
            this.ColumnDeviceText.HeaderText = "Device value";
            this.ColumnDeviceText.Name = "ColumnDeviceText";
            this.ColumnDeviceText.Width = 100;
            // 
            // ColumnText
            // 
            this.ColumnText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnText.HeaderText = "Text";
            this.ColumnText.Name = "ColumnText";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(316, 320);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(397, 320);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.Text = "Cancel";
            // 
            // EditSubstitutionalTexts
            // 
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.DataGridViewTexte);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.MinimizeBox = false;
            this.Name = "EditSubstitutionalTexts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Substitutional texts";
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewTexte)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView DataGridViewTexte;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnParameterID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceText;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnText;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}

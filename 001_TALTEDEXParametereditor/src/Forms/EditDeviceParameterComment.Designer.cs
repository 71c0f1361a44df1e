namespace TALTEDEX.Parametereditor.Forms
{
    partial class EditDeviceParameterComment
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
            this.DataGridViewComments = new System.Windows.Forms.DataGridView();
            this.ColumnParameterID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSubID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewComments)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridViewComments
            // 
            this.DataGridViewComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DataGridViewComments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnParameterID,
            this.ColumnSubID,
            this.ColumnComment});
            this.DataGridViewComments.Location = new System.Drawing.Point(12, 12);
            this.DataGridViewComments.Name = "DataGridViewComments";
            this.DataGridViewComments.Size = new System.Drawing.Size(460, 300);
            // 
            // ColumnParameterID
            // 
            this.ColumnParameterID.HeaderText = "Parameter ID";
            this.ColumnParameterID.Name = "ColumnParameterID";
            this.ColumnParameterID.Width = 90;
            // 
            // ColumnSubID
            // 
            this.ColumnSubID.HeaderText = "Sub ID";
            this.ColumnSubID.Name = "ColumnSubID";
            this.ColumnSubID.Width = 100;
            // 
            // ColumnComment
            // 
            this.ColumnComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnComment.HeaderText = "Comment";
            this.ColumnComment.Name = "ColumnComment";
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
            // EditDeviceParameterComment
            // 
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.DataGridViewComments);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.MinimizeBox = false;
            this.Name = "EditDeviceParameterComment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameter user comments";
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewComments)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView DataGridViewComments;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnParameterID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSubID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComment;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}

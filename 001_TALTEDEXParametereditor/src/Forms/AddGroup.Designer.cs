namespace TALTEDEX.Parametereditor.Forms
{
    partial class AddGroup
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
            this.LabelID = new System.Windows.Forms.Label();
            this.TextBoxID = new System.Windows.Forms.TextBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.TextBoxName = new System.Windows.Forms.TextBox();
            this.LabelParent = new System.Windows.Forms.Label();
            this.ComboBoxParent = new System.Windows.Forms.ComboBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelID
            // 
            this.LabelID.Location = new System.Drawing.Point(12, 14);
            this.LabelID.Name = "LabelID";
            this.LabelID.Size = new System.Drawing.Size(90, 20);
            this.LabelID.Text = "Group ID";
            // 
            // TextBoxID
            // 
            this.TextBoxID.Location = new System.Drawing.Point(110, 12);
            this.TextBoxID.Name = "TextBoxID";
            this.TextBoxID.Size = new System.Drawing.Size(80, 20);
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(12, 41);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(90, 20);
            this.LabelName.Text = "Name";
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new System.Drawing.Point(110, 38);
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(202, 20);
            // 
            // LabelParent
            // 
            this.LabelParent.Location = new System.Drawing.Point(12, 68);
            this.LabelParent.Name = "LabelParent";
            this.LabelParent.Size = new System.Drawing.Size(90, 20);
            this.LabelParent.Text = "Parent group";
            // 
            // ComboBoxParent
            // 
            this.ComboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxParent.Location = new System.Drawing.Point(110, 65);
            this.ComboBoxParent.Name = "ComboBoxParent";
            this.ComboBoxParent.Size = new System.Drawing.Size(202, 21);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(156, 100);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(237, 100);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.Text = "Cancel";
            // 
            // AddGroup
            // 
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(324, 135);
            this.Controls.Add(this.LabelID);
            this.Controls.Add(this.TextBoxID);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.LabelParent);
            this.Controls.Add(this.ComboBoxParent);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add group";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LabelID;
        private System.Windows.Forms.TextBox TextBoxID;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.TextBox TextBoxName;
        private System.Windows.Forms.Label LabelParent;
        private System.Windows.Forms.ComboBox ComboBoxParent;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}

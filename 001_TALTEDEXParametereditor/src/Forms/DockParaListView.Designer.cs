namespace TALTEDEX.Parametereditor.Forms
{
    partial class DockParaListView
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
            this.ListViewParameter = new TALTEDEX.Parametereditor.ParameterListView();
            this.SuspendLayout();
            // 
            // ListViewParameter
            // 
            this.ListViewParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewParameter.FullRowSelect = true;
            this.ListViewParameter.HideSelection = false;
            this.ListViewParameter.MultiSelect = false;
            this.ListViewParameter.Name = "ListViewParameter";
            this.ListViewParameter.View = System.Windows.Forms.View.Details;
            // 
            // DockParaListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.ListViewParameter);
            this.Name = "DockParaListView";
            this.ResumeLayout(false);
        }

        #endregion

        public TALTEDEX.Parametereditor.ParameterListView ListViewParameter;
    }
}

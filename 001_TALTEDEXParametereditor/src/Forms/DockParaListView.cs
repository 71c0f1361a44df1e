/*
 * Dockable window holding a parameter list view for one device and group, whose column headers are
 * recomputed on every resize.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class DockParaListView : DockContent
    {
        public Group Group { get; set; }
        public Device Device { get; set; }

        public DockParaListView()
        {
            InitializeComponent();
            ListViewParameter.SizeChanged += new EventHandler(ListViewParameter_SizeChanged);
        }

        void ListViewParameter_SizeChanged(object sender, EventArgs e)
        {
            ListViewParameter.RecalculateHeaderWidth();
        }

        protected override string GetPersistString()
        {
            // Saved layout key of type name, comma and group ID, e.g.
            // "TALTEDEX.Parametereditor.Forms.DockParaListView,5", with nothing after the comma
            // when no group is set.
            return GetType().ToString() + "," + (Group != null ? Group.GroupID.ToString() : string.Empty);
        }
    }
}

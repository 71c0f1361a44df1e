// Stand-in for the missing DockPanelSuite theme package: the window that slides out of an auto-hide
// strip; it shows the active pane beside a splitter on the side toward the document area.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public PlainAutoHideWindow(DockPanel dockPanel)
            : base(dockPanel)
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            switch (DockState)
            {
                case DockState.DockLeftAutoHide:
                    m_splitter.Dock = DockStyle.Right;
                    break;
                case DockState.DockRightAutoHide:
                    m_splitter.Dock = DockStyle.Left;
                    break;
                case DockState.DockTopAutoHide:
                    m_splitter.Dock = DockStyle.Bottom;
                    break;
                case DockState.DockBottomAutoHide:
                    m_splitter.Dock = DockStyle.Top;
                    break;
            }

            Rectangle shown = DisplayingRectangle;
            foreach (Control control in Controls)
            {
                DockPane pane = control as DockPane;
                if (pane != null)
                {
                    // Panes other than the active one wait outside the visible area.
                    pane.Bounds = pane == ActivePane ? shown : new Rectangle(-shown.Width, shown.Y, shown.Width, shown.Height);
                }
            }
            base.OnLayout(levent);
        }
    }
}

// Stand-in for the missing DockPanelSuite theme package: the dock window (document area or a docked side).
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState)
            : base(dockPanel, dockState)
        {
        }
    }
}

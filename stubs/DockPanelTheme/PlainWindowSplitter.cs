// Stand-in for the missing DockPanelSuite theme package: splitter of a dock window or the auto-hide window.
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainWindowSplitter : SplitterBase
    {
        private readonly ISplitterHost host;

        public PlainWindowSplitter(ISplitterHost host)
        {
            this.host = host;
        }

        protected override int SplitterSize
        {
            get
            {
                ThemeBase theme = host.DockPanel == null ? null : host.DockPanel.Theme;
                if (theme == null)
                {
                    return 4;
                }
                return host.IsDockWindow ? theme.Measures.SplitterSize : theme.Measures.AutoHideSplitterSize;
            }
        }

        protected override void StartDrag()
        {
            if (host.DockPanel != null && Parent != null)
            {
                host.DockPanel.BeginDrag(host, Parent.RectangleToScreen(Bounds));
            }
        }
    }
}

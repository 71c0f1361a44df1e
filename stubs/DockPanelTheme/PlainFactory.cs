// Stand-in for the missing DockPanelSuite theme package: creates the plain controls of the theme.
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal sealed class PlainFactory :
        DockPanelExtender.IAutoHideStripFactory,
        DockPanelExtender.IAutoHideWindowFactory,
        DockPanelExtender.IDockIndicatorFactory,
        DockPanelExtender.IDockOutlineFactory,
        DockPanelExtender.IDockPaneCaptionFactory,
        DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IDockPaneStripFactory,
        DockPanelExtender.IDockWindowFactory,
        DockPanelExtender.IPaneIndicatorFactory,
        DockPanelExtender.IPanelIndicatorFactory,
        DockPanelExtender.IWindowSplitterControlFactory
    {
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
        {
            return new PlainAutoHideStrip(panel);
        }

        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel)
        {
            return new PlainAutoHideWindow(panel);
        }

        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler)
        {
            return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
        }

        public DockOutlineBase CreateDockOutline()
        {
            return new PlainDockOutline();
        }

        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
        {
            return new PlainDockPaneCaption(pane);
        }

        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane)
        {
            return new DockPane.SplitterControlBase(pane);
        }

        public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
        {
            return new PlainDockPaneStrip(pane);
        }

        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState)
        {
            return new PlainDockWindow(dockPanel, dockState);
        }

        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme)
        {
            return new PlainPaneIndicator();
        }

        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme)
        {
            return new PlainPanelIndicator(style);
        }

        public SplitterBase CreateSplitterControl(ISplitterHost host)
        {
            return new PlainWindowSplitter(host);
        }
    }
}

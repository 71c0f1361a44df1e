// Stand-in for the missing DockPanelSuite theme package: a plain theme that draws tabs and captions
// with the colours and fonts of a DockPanelSkin.
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme(DockPanelSkin skin)
        {
            Skin = skin ?? new DockPanelSkin();

            // DockPaneFactory and FloatWindowFactory have defaults in the library.
            PlainFactory factory = new PlainFactory();
            Extender.AutoHideStripFactory = factory;
            Extender.AutoHideWindowFactory = factory;
            Extender.DockIndicatorFactory = factory;
            Extender.DockOutlineFactory = factory;
            Extender.DockPaneCaptionFactory = factory;
            Extender.DockPaneSplitterControlFactory = factory;
            Extender.DockPaneStripFactory = factory;
            Extender.DockWindowFactory = factory;
            Extender.PaneIndicatorFactory = factory;
            Extender.PanelIndicatorFactory = factory;
            Extender.WindowSplitterControlFactory = factory;
        }
    }
}

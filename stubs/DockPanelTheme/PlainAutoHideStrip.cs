// Stand-in for the missing DockPanelSuite theme package: the strips at the DockPanel's edges that hold
// the tabs of auto-hidden tool windows.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    /// <summary>
    /// Lays out the auto-hide tabs anew for every hit test, bounds query and paint. It goes through
    /// the top, bottom, left and right strips in that order and skips any strip with no area. Tabs
    /// run along a strip from a 2-pixel gap, each as long as its text plus 6 pixels a side, with 2
    /// pixels between tabs and 8 more after each pane. The strip is the font height plus 8 pixels
    /// tall. Tabs are filled with the skin's tab gradient and outlined, and their text is turned on
    /// the left and right strips.
    /// </summary>
    internal class PlainAutoHideStrip : AutoHideStripBase
    {
        private const int TextPadding = 6;
        private const int TabGap = 2;
        private const int PaneGap = 8;

        private static readonly DockState[] States =
        {
            DockState.DockTopAutoHide,
            DockState.DockBottomAutoHide,
            DockState.DockLeftAutoHide,
            DockState.DockRightAutoHide
        };

        public PlainAutoHideStrip(DockPanel panel)
            : base(panel)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Font TextFont
        {
            get { return SkinPainter.FontOr(SkinPainter.AutoHideSkinOf(DockPanel).TextFont); }
        }

        private static bool IsVertical(DockState state)
        {
            return state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
        }

        private List<KeyValuePair<IDockContent, Rectangle>> LayoutTabs()
        {
            List<KeyValuePair<IDockContent, Rectangle>> result = new List<KeyValuePair<IDockContent, Rectangle>>();
            Font font = TextFont;
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                if (strip.Width <= 0 || strip.Height <= 0)
                {
                    continue;
                }
                bool isVertical = IsVertical(state);
                int position = isVertical ? strip.Top + TabGap : strip.Left + TabGap;
                PaneCollection panes = GetPanes(state);
                for (int p = 0; p < panes.Count; p++)
                {
                    TabCollection tabs = panes[p].AutoHideTabs;
                    for (int t = 0; t < tabs.Count; t++)
                    {
                        IDockContent content = tabs[t].Content;
                        int length = SkinPainter.TextWidth(content.DockHandler.TabText, font) + 2 * TextPadding;
                        Rectangle tab = isVertical
                            ? new Rectangle(strip.Left + 1, position, strip.Width - 2, length)
                            : new Rectangle(position, strip.Top + 1, length, strip.Height - 2);
                        result.Add(new KeyValuePair<IDockContent, Rectangle>(content, tab));
                        position += length + TabGap;
                    }
                    position += PaneGap;
                }
            }
            return result;
        }

        protected override int MeasureHeight()
        {
            return TextFont.Height + 2 * 4;
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (KeyValuePair<IDockContent, Rectangle> tab in LayoutTabs())
            {
                if (tab.Value.Contains(point))
                {
                    return tab.Key;
                }
            }
            return null;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (KeyValuePair<IDockContent, Rectangle> entry in LayoutTabs())
            {
                if (entry.Key == tab.Content)
                {
                    return entry.Value;
                }
            }
            return Rectangle.Empty;
        }

        protected override void OnRefreshChanges()
        {
            KeepAtBack();
            Invalidate();
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            KeepAtBack();
        }

        // The strip spans the whole DockPanel and leaves the dock windows visible through its Region.
        // Where a Region only clips the painting (Mono), it must lie behind the dock windows.
        private void KeepAtBack()
        {
            if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
            {
                SendToBack();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            AutoHideStripSkin skin = SkinPainter.AutoHideSkinOf(DockPanel);
            SkinPainter.Fill(e.Graphics, ClientRectangle, skin.DockStripGradient, SystemColors.ControlLight);

            Font font = TextFont;
            Color textColor = SkinPainter.TextColor(skin.TabGradient);
            foreach (KeyValuePair<IDockContent, Rectangle> entry in LayoutTabs())
            {
                Rectangle tab = entry.Value;
                bool vertical = IsVertical(entry.Key.DockHandler.DockState);
                SkinPainter.Fill(e.Graphics, tab, skin.TabGradient, SystemColors.Control);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.X, tab.Y, tab.Width - 1, tab.Height - 1);
                Rectangle text = vertical
                    ? new Rectangle(tab.X, tab.Y + TextPadding, tab.Width, tab.Height - 2 * TextPadding)
                    : new Rectangle(tab.X + TextPadding, tab.Y, tab.Width - 2 * TextPadding, tab.Height);
                SkinPainter.DrawText(e.Graphics, entry.Key.DockHandler.TabText, font, text, textColor, vertical);
            }
        }
    }
}

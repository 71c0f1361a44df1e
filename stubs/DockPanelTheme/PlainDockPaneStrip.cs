// Stand-in for the missing DockPanelSuite theme package: the tab strip of a document pane (at the top)
// or of a tool window pane with several contents (at the bottom).
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    /// <summary>
    /// Lays out every tab in one row and shrinks them in proportion when they do not fit, and
    /// EnsureTabVisible only redraws; the stock DockPanelSuite themes instead scroll document tabs
    /// into view and offer an overflow list of the open windows.
    /// </summary>
    internal class PlainDockPaneStrip : DockPaneStripBase
    {
        private const int StripMargin = 2;
        private const int TextPadding = 6;
        private const int TabGap = 1;
        private const int CloseSize = 14;

        private int closePressedIndex = -1;

        public PlainDockPaneStrip(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private bool IsDocument
        {
            get { return Appearance == DockPane.AppearanceStyle.Document; }
        }

        private bool TabsAtBottom
        {
            get { return !IsDocument || DockPane.DockPanel.DocumentTabStripLocation == DocumentTabStripLocation.Bottom; }
        }

        private DockPaneStripGradient Gradient
        {
            get
            {
                DockPaneStripSkin skin = SkinPainter.StripSkinOf(DockPane.DockPanel);
                return IsDocument ? skin.DocumentGradient : skin.ToolWindowGradient;
            }
        }

        private Font TextFont
        {
            get { return SkinPainter.FontOr(SkinPainter.StripSkinOf(DockPane.DockPanel).TextFont); }
        }

        private bool HasCloseGlyph(IDockContent content)
        {
            return IsDocument && content.DockHandler.CloseButtonVisible;
        }

        private static Rectangle CloseBounds(Rectangle tab)
        {
            return new Rectangle(tab.Right - TextPadding / 2 - CloseSize, tab.Top + (tab.Height - CloseSize) / 2, CloseSize, CloseSize);
        }

        private Rectangle[] LayoutTabs()
        {
            int count = Tabs.Count;
            Rectangle[] tabs = new Rectangle[count];
            if (count == 0)
            {
                return tabs;
            }

            Font font = TextFont;
            int[] widths = new int[count];
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                IDockContent content = Tabs[i].Content;
                widths[i] = SkinPainter.TextWidth(content.DockHandler.TabText, font) + 2 * TextPadding;
                if (HasCloseGlyph(content))
                {
                    widths[i] += CloseSize;
                }
                total += widths[i] + TabGap;
            }

            // Tabs that do not fit share the width in proportion.
            int available = ClientSize.Width - 2 * StripMargin;
            if (total > available && available > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    widths[i] = System.Math.Max(1, (widths[i] + TabGap) * available / total - TabGap);
                }
            }

            int top = TabsAtBottom ? 0 : StripMargin;
            int height = ClientSize.Height - StripMargin;
            int x = StripMargin;
            for (int i = 0; i < count; i++)
            {
                tabs[i] = new Rectangle(x, top, widths[i], height);
                x += widths[i] + TabGap;
            }
            return tabs;
        }

        protected override int MeasureHeight()
        {
            return System.Math.Max(TextFont.Height, CloseSize) + 2 * 4 + StripMargin;
        }

        protected override void EnsureTabVisible(IDockContent content)
        {
            // All tabs are always shown; they shrink when the strip is too narrow.
            Invalidate();
        }

        protected override int HitTest(Point point)
        {
            Rectangle[] tabs = LayoutTabs();
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i].Contains(point))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            int index = Tabs.IndexOf(tab);
            return index < 0 ? Rectangle.Empty : LayoutTabs()[index];
        }

        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle[] tabs = LayoutTabs();
            if (index >= 0 && index < tabs.Length)
            {
                path.AddRectangle(RectangleToScreen(tabs[index]));
            }
            return path;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            closePressedIndex = -1;
            int index = HitTest(e.Location);
            if (e.Button == MouseButtons.Left && index >= 0 && HasCloseGlyph(Tabs[index].Content)
                && CloseBounds(LayoutTabs()[index]).Contains(e.Location))
            {
                // A press on the close glyph neither activates nor drags the tab.
                closePressedIndex = index;
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int pressed = closePressedIndex;
            closePressedIndex = -1;
            if (e.Button != MouseButtons.Left || pressed < 0 || pressed >= Tabs.Count)
            {
                return;
            }
            if (HitTest(e.Location) == pressed && CloseBounds(LayoutTabs()[pressed]).Contains(e.Location))
            {
                TryCloseTab(pressed);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DockPaneStripGradient gradient = Gradient;
            SkinPainter.Fill(g, ClientRectangle, gradient == null ? null : gradient.DockStripGradient, SystemColors.Control);

            Font font = TextFont;
            Rectangle[] tabs = LayoutTabs();
            Rectangle activeTab = Rectangle.Empty;
            for (int i = 0; i < tabs.Length; i++)
            {
                IDockContent content = Tabs[i].Content;
                bool active = content == DockPane.ActiveContent;
                TabGradient tabGradient = gradient == null ? null : (active ? gradient.ActiveTabGradient : gradient.InactiveTabGradient);
                Rectangle tab = tabs[i];
                if (active)
                {
                    activeTab = tab;
                }

                SkinPainter.Fill(g, tab, tabGradient, active ? SystemColors.ControlLightLight : SystemColors.Control);
                DrawTabBorder(g, tab);

                Rectangle text = new Rectangle(tab.X + TextPadding, tab.Y, tab.Width - 2 * TextPadding, tab.Height);
                if (HasCloseGlyph(content))
                {
                    text.Width -= CloseSize;
                    SkinPainter.DrawCross(g, CloseBounds(tab), SkinPainter.TextColor(tabGradient));
                }
                SkinPainter.DrawText(g, content.DockHandler.TabText, font, text, SkinPainter.TextColor(tabGradient), false);
            }

            // The edge toward the content, open under the active tab.
            int y = TabsAtBottom ? 0 : ClientSize.Height - 1;
            if (activeTab.IsEmpty)
            {
                g.DrawLine(SystemPens.ControlDark, 0, y, ClientSize.Width, y);
            }
            else
            {
                g.DrawLine(SystemPens.ControlDark, 0, y, activeTab.Left, y);
                g.DrawLine(SystemPens.ControlDark, activeTab.Right - 1, y, ClientSize.Width, y);
            }
        }

        private void DrawTabBorder(Graphics g, Rectangle tab)
        {
            int outer = TabsAtBottom ? tab.Bottom - 1 : tab.Top;
            int inner = TabsAtBottom ? tab.Top : tab.Bottom - 1;
            g.DrawLine(SystemPens.ControlDark, tab.Left, inner, tab.Left, outer);
            g.DrawLine(SystemPens.ControlDark, tab.Left, outer, tab.Right - 1, outer);
            g.DrawLine(SystemPens.ControlDark, tab.Right - 1, outer, tab.Right - 1, inner);
        }
    }
}

// Stand-in for the missing DockPanelSuite theme package: drawing helpers that read the DockPanelSkin.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal static class SkinPainter
    {
        private static readonly DockPanelSkin DefaultSkin = new DockPanelSkin();

        public static DockPanelSkin SkinOf(DockPanel dockPanel)
        {
            if (dockPanel == null || dockPanel.Theme == null || dockPanel.Theme.Skin == null)
            {
                return DefaultSkin;
            }
            return dockPanel.Theme.Skin;
        }

        public static DockPaneStripSkin StripSkinOf(DockPanel dockPanel)
        {
            return SkinOf(dockPanel).DockPaneStripSkin ?? DefaultSkin.DockPaneStripSkin;
        }

        public static AutoHideStripSkin AutoHideSkinOf(DockPanel dockPanel)
        {
            return SkinOf(dockPanel).AutoHideStripSkin ?? DefaultSkin.AutoHideStripSkin;
        }

        public static Font FontOr(Font font)
        {
            return font ?? Control.DefaultFont;
        }

        public static void Fill(Graphics g, Rectangle bounds, DockPanelGradient gradient, Color fallback)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            if (gradient == null || gradient.StartColor == gradient.EndColor)
            {
                using (SolidBrush brush = new SolidBrush(gradient == null ? fallback : gradient.StartColor))
                {
                    g.FillRectangle(brush, bounds);
                }
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, gradient.StartColor, gradient.EndColor, gradient.LinearGradientMode))
            {
                g.FillRectangle(brush, bounds);
            }
        }

        public static Color TextColor(TabGradient gradient)
        {
            return gradient == null ? SystemColors.ControlText : gradient.TextColor;
        }

        public static int TextWidth(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, font).Width;
        }

        public static void DrawText(Graphics g, string text, Font font, Rectangle bounds, Color color, bool vertical)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0 || string.IsNullOrEmpty(text))
            {
                return;
            }
            if (!vertical)
            {
                TextRenderer.DrawText(g, text, font, bounds, color,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                    TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                return;
            }
            // Top-to-bottom text: drawn horizontally into a graphics turned by 90 degrees.
            GraphicsState state = g.Save();
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.TranslateTransform(bounds.Right, bounds.Top);
                g.RotateTransform(90f);
                g.DrawString(text, font, brush, new RectangleF(0, 0, bounds.Height, bounds.Width), format);
            }
            g.Restore(state);
        }

        public static void DrawCross(Graphics g, Rectangle bounds, Color color)
        {
            using (Pen pen = new Pen(color, 1.6f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, bounds.Left + 2, bounds.Top + 2, bounds.Right - 3, bounds.Bottom - 3);
                g.DrawLine(pen, bounds.Right - 3, bounds.Top + 2, bounds.Left + 2, bounds.Bottom - 3);
                g.SmoothingMode = SmoothingMode.Default;
            }
        }

        public static void DrawIndicator(Graphics g, Rectangle bounds, DockStyle dockStyle, bool hot)
        {
            Rectangle box = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            g.FillRectangle(hot ? SystemBrushes.Highlight : SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDarkDark, box);

            Rectangle inner = Rectangle.Inflate(box, -5, -5);
            Rectangle part = inner;
            switch (dockStyle)
            {
                case DockStyle.Left:
                    part.Width = inner.Width / 3;
                    break;
                case DockStyle.Right:
                    part.X = inner.Right - inner.Width / 3;
                    part.Width = inner.Width / 3;
                    break;
                case DockStyle.Top:
                    part.Height = inner.Height / 3;
                    break;
                case DockStyle.Bottom:
                    part.Y = inner.Bottom - inner.Height / 3;
                    part.Height = inner.Height / 3;
                    break;
            }
            g.DrawRectangle(SystemPens.ControlDark, inner);
            g.FillRectangle(SystemBrushes.ActiveCaption, part);
        }
    }
}
